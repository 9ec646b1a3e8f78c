/*
 * Adds a Navisworks ribbon command that loads an Excel interop assembly embedded in the resources
 * and then opens the export form as a modal dialog. The file also defines the serializable clash
 * records built for export, a holder that pairs a clash result with its check name and tolerance,
 * and a language-to-index lookup for the video links. It also defines a progress bar that paints
 * its own fill and a "Value / Maximum" caption.
 */
using System;
using System.Collections.Generic;
using Autodesk.Navisworks.Api.Plugins;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Navisworks.Api;
using System.Reflection;
using Rectangle = System.Drawing.Rectangle;
using Path = System.IO.Path;
using File = System.IO.File;
using GARDELIX;
using MireVo.Properties;
using System.Drawing.Imaging;
using System.Drawing;
using Autodesk.Navisworks.Api.Clash;
using LanlaLin;

namespace MireVo
{
    /// <summary>
    /// Плагин выгрузки клоллизий
    /// </summary>
    [Plugin("DorriTia", "MireVo", DisplayName = "DorriTia")]
    [RibbonLayout("MireVo.xaml")]
    [RibbonTab("DorriTia")]
    [Command("MireVo",
    Icon = "Images\\BS_Выгрузка коллизий_32.png",
    LargeIcon = "Images\\BS_Выгрузка коллизий_32.png",
    ToolTip = "MireVo")]
    public class MireVo : CommandHandlerPlugin
    {

        //Внутреняя логика команды
        public override int ExecuteCommand(string name, params string[] parameters)
        {
            //Подключаем dll
            Assembly.Load(Resources.Microsoft_Office_Interop_Excel);

            //открываем для выгрузки
            using var frmExportNavis = new FrmExportNavis();
            // The form is modal, so the command returns only after it is closed; it is disposed then.
            frmExportNavis.ShowDialog();


            return 0;
        }

    }


    [Serializable]
    public class DorriTiaXML
    {
        public List<DorriTiaXMlClash> ListDorriTiaXMlClash { get; set; }
        /// <summary>
        /// The list is stored by reference, so later changes to the caller's list show up in this
        /// object.
        /// </summary>
        public DorriTiaXML(List<DorriTiaXMlClash> ListDorriTiaXMlClash)
        {
            this.ListDorriTiaXMlClash = ListDorriTiaXMlClash;
        }
        /// <summary>
        /// The parameterless constructor lets serializers that need one, such as XmlSerializer,
        /// create an instance; it leaves the list null until it is set.
        /// </summary>
        public DorriTiaXML() { }
    }
    [Serializable]
    public class DorriTiaXMlClash
    {
        //Id элементов (Если id больше одного,то это симметричная коллизия)
        public List<string> ElementIds { get; set; } = new List<string>();
        //категории  элементов (Если id больше одного,то это симметричная коллизия)
        public List<string> ElementCats { get; set; } = new List<string>();
        //координаты в пр-ве
        public string point { get; set; }
        //Статус коллизии (active, approved, resolved)
        public string status { get; set; }
        //Путь к файлу nwc
        public string nameFile { get; set; }
        //Полезные велечины
        public string distance { get; set; }//Расстояние коллизии
        public string tolerance { get; set; }//Погрешность
        public string numberClashNwc { get; set; }//Номер коллизии в файле nwc, т.е. не программный код
        //Путь к картинке
        public string imagePath { get; set; }
        //Модели
        public List<string> Models { get; set; } = new List<string>();
        /// <summary>
        /// The passed lists replace the empty lists from the initializers, so passing null leaves
        /// ElementIds, ElementCats or Models null.
        /// </summary>
        public DorriTiaXMlClash(List<string> elementIds, List<string> elementCats, string point, string status, string nameFile,
            string distance, string tolerance, string numberClashNwc, string imagePath, List<string> Models)
        {
            ElementIds = elementIds;
            ElementCats = elementCats;
            this.point = point;
            this.status = status;
            this.nameFile = nameFile;
            this.distance = distance;
            this.tolerance = tolerance;
            this.numberClashNwc = numberClashNwc;
            this.imagePath = imagePath;
            this.Models = Models;
        }
        /// <summary>
        /// Unlike the full constructor, this one keeps the empty lists from the initializers.
        /// </summary>
        public DorriTiaXMlClash() { }
    }

    /// <summary>
    /// Коллизия вместе с именем проверки и погрешностью проверки
    /// </summary>
    public class ClashResultInfo
    {
        public string nameCheck;
        public ClashResult clashResult;
        public string tolerance;
        public ClashResultInfo(string nameCheck, ClashResult clashResult, string tolerance)
        {
            this.nameCheck = nameCheck;
            this.clashResult = clashResult;
            this.tolerance = tolerance;
        }
    }

    /// <summary>
    /// Вывод видео на странице
    /// </summary>
    public static class HelpYouTubeVideos
    {
        /// <summary>
        /// Maps the language code to an index into the three-entry link lists: RU gives 0, EN gives
        /// 1 and SP gives 2. Any other value, null included, falls back to 0, the same as RU.
        /// </summary>
        public static int GetNumberLang()
        {
            //Коллизии уже можно перевести на другие языки.
            string lang = new HT().GetLan();
            if (lang == "RU")
            {
                return 0;

            }
            else if (lang == "EN")
            {
                return 1;

            }
            else if (lang == "SP")
            {
                return 2;
            }
            else
            {
                return 0;

            }
        }
        /// <summary>
        /// Only the name "Коллизии" has links; any other plugin name returns an empty string.
        /// </summary>
        public static string GetLink(string namePlugin)
        {
            switch (namePlugin)
            {
                case "Коллизии":

                    // GetNumberLang only returns 0, 1 or 2, so the index stays within the three
                    // entries of collision. A new language needs a fourth entry here.
                    return YouTubeLinks.collision[GetNumberLang()];


                default:
                    return "";

            }
        }
    }
    /// <summary>
    /// Ссылки на видео
    /// </summary>
    public static class YouTubeLinks
    {
        //плейлист1
        public static List<string> collision = new List<string>
        {
            "https://www.youtube.com/playlist?list=PLAYLIST_ID","https://www.youtube.com/playlist?list=PLAYLIST_ID", "https://www.youtube.com/playlist?list=PLAYLIST_ID"
        };
    }




    /// <summary>
    /// Панелька
    /// </summary>
    public class NewProgressBar : ProgressBar
    {
        public NewProgressBar()
        {
            // With UserPaint on, the OnPaint override below draws the whole control instead of the
            // system renderer.
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            Rectangle rec = this.ClientRectangle;
            Graphics g = pe.Graphics;
            ProgressBarRenderer.DrawHorizontalBar(g, rec);
            if (Value > 0)
            {
                // The float cast avoids integer division, which would give 0 for any partial
                // value. For example, Value 25, Maximum 100 and a width of 200 give a 50-pixel
                // fill. Because ProgressBar keeps Value at or below Maximum, Value > 0 also means
                // Maximum > 0, so the division is never by zero.
                Rectangle rect2 = new Rectangle(rec.X, rec.Y, (int)Math.Round(((float)Value / Maximum) * rec.Width), rec.Height);
                ProgressBarRenderer.DrawHorizontalChunks(g, rect2);
            }
            // A new font is created and disposed on each paint.
            using (Font f = new Font(FontFamily.GenericMonospace, 10))
            {
                var size = g.MeasureString($"{Value} / {Maximum}", f);
                // Centers the caption, shifted 2 pixels down. For example, a 200×20 area and a
                // 60×14 caption give x = 100 − 30 = 70 and y = 10 − 7 + 2 = 5.
                var location = new System.Drawing.Point((int)((rec.Width / 2) - (size.Width / 2)), (int)((rec.Height / 2) - (size.Height / 2) + 2));
                g.DrawString($"{Value} / {Maximum}", f, Brushes.Black, location);
            }
        }
    }
}
