using System.Drawing;
using System.IO;
using System.Runtime.Remoting.Contexts;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Interop;
using Autodesk.Navisworks.Api.Clash;
using Autodesk.Navisworks.Api.Plugins;
using Microsoft.Office.Interop.Excel;
using Application = Autodesk.Navisworks.Api.Application;

namespace MireVo;

/// <summary>
/// Создаёт пакетные картинки по коллизиям.
/// 1. Переключиться на нужный тест во вкладке Clash.
/// 2. Установить на экран нужную точку зрения.
/// 3. Запустить этот код и выбрать папку / защитить необходимо поменять путь.
/// Картинки будут названы по результатам.
/// </summary>
public class ImageCreator
{
    public void CreateImage(string directoryPath)
    {
        Document doc = Application.ActiveDocument; 
        LcClCurrentIssue ci = LcClCurrentIssue.GetInstance(Application.MainDocument.State); 

        ClashTest clashTest = ClashCurrentIssue.CurrentTest; 

        foreach (SavedItem item in clashTest.Children) 
        {
            // Focuses the view on this clash; the snapshot below must come after this step.
            ci.SetCurrentIssueFromSavedItem(item, 0, false); 
            ci.OnGotFocus(); 

            // Disposed after each save, so one snapshot is held at a time.
            using (Bitmap bitMap = doc.ActiveView.GenerateThumbnail(width, height, 1.0))
            {
                // Two clashes with the same display name get the same file name, and the later one
                // overwrites the earlier. Characters not allowed in file names become "_".
                string destFilepath = Path.Combine(directoryPath, string.Join("_", $"{clashTest.DisplayName}_{item.DisplayName}".Split(Path.GetInvalidFileNameChars())) + ".png"); 
                bitMap.Save(destFilepath); 
            }
        }
    }
    
    int width=500, height=500; 
    
}
