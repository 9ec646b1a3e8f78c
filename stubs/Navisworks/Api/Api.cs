// Plain stand-in for the Navisworks host API (Autodesk.Navisworks.Api): Navisworks itself is not
// rebuilt. It holds only the members the plug-in calls. A document gets its model tree and clash
// tests from a small XML model file of this stand-in's own (see SampleModel.xml), and
// GenerateThumbnail gives a blank bitmap, since the renderer is not rebuilt either.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using Autodesk.Navisworks.Api.Clash;
using Autodesk.Navisworks.Api.Interop;

namespace Autodesk.Navisworks.Api
{
    public static class Application
    {
        public static Document ActiveDocument { get; set; } = new Document();
        public static Document MainDocument => ActiveDocument;
    }

    public class Document
    {
        private readonly DocumentClash clash = new DocumentClash();
        public View ActiveView { get; } = new View();
        public LcOpState State { get; } = new LcOpState();

        public DocumentClash GetClash() => clash;

        /// <summary>Reads the model tree and the clash tests from a model file of this stand-in.</summary>
        public void OpenFile(string fileName)
        {
            var root = XElement.Load(fileName);
            var keys = new Dictionary<string, ModelItem>();
            foreach (var x in root.Elements("item")) ReadItem(x, null, keys);
            clash.TestsData.Tests.Clear();
            foreach (var xTest in root.Elements("test"))
            {
                var test = new ClashTest { DisplayName = (string)xTest.Attribute("name"), Tolerance = Number(xTest, "tolerance") };
                foreach (var x in xTest.Elements("result"))
                    test.Children.Add(new ClashResult
                    {
                        DisplayName = (string)x.Attribute("name"),
                        Status = (ClashResultStatus)Enum.Parse(typeof(ClashResultStatus), (string)x.Attribute("status")),
                        Distance = Number(x, "distance"),
                        Center = new Point3D(Number(x, "x"), Number(x, "y"), Number(x, "z")),
                        Item1 = keys[(string)x.Attribute("item1")],
                        Item2 = keys[(string)x.Attribute("item2")]
                    });
                clash.TestsData.Tests.Add(test);
            }
        }

        private static double Number(XElement x, string name) =>
            double.Parse((string)x.Attribute(name) ?? "0", CultureInfo.InvariantCulture);

        private static void ReadItem(XElement x, ModelItem parent, Dictionary<string, ModelItem> keys)
        {
            var item = new ModelItem { DisplayName = (string)x.Attribute("name"), Parent = parent };
            if (x.Attribute("key") != null) keys[(string)x.Attribute("key")] = item;
            foreach (var xCat in x.Elements("category"))
            {
                var category = new PropertyCategory { DisplayName = (string)xCat.Attribute("name") };
                foreach (var xProp in xCat.Elements("property"))
                    category.Properties.Add(new DataProperty { DisplayName = (string)xProp.Attribute("name"), Value = new VariantData((string)xProp.Attribute("type"), xProp.Value) });
                item.PropertyCategories.Add(category);
            }
            foreach (var xChild in x.Elements("item")) ReadItem(xChild, item, keys);
        }
    }

    public class View
    {
        /// <summary>
        /// width and height set the bitmap size, and scale is ignored.
        /// </summary>
        public Bitmap GenerateThumbnail(int width, int height, double scale)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
            return bitmap;
        }
    }

    public class SavedItem
    {
        public string DisplayName { get; set; }
    }

    public class ModelItem
    {
        public string DisplayName { get; set; }
        public ModelItem Parent { get; set; }
        public PropertyCategoryCollection PropertyCategories { get; } = new PropertyCategoryCollection();
    }

    public class PropertyCategoryCollection : List<PropertyCategory> { }

    public class PropertyCategory
    {
        public string DisplayName { get; set; }
        public List<DataProperty> Properties { get; } = new List<DataProperty>();
    }

    public class DataProperty
    {
        public string DisplayName { get; set; }
        public VariantData Value { get; set; }
    }

    /// <summary>A typed value: ToString gives "Type:value", such as "Int32:123456"; ToDisplayString the value alone.</summary>
    public class VariantData
    {
        private readonly string type, value;

        public VariantData(string type, string value)
        {
            this.type = type;
            this.value = value;
        }

        public string ToDisplayString() => value;
        public override string ToString() => type + ":" + value;
    }

    public class Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}

namespace Autodesk.Navisworks.Api.Clash
{
    public class DocumentClash
    {
        public DocumentClashTests TestsData { get; } = new DocumentClashTests();
    }

    public class DocumentClashTests
    {
        /// <summary>
        /// A plain, editable list: tests can be added, removed or renamed in place here, while
        /// Navisworks changes a document's clash tests only through DocumentClashTests methods.
        /// </summary>
        public List<SavedItem> Tests { get; } = new List<SavedItem>();
    }

    public class ClashTest : SavedItem
    {
        public double Tolerance { get; set; }
        public List<SavedItem> Children { get; } = new List<SavedItem>();
    }

    public enum ClashResultStatus { New, Active, Reviewed, Approved, Resolved }

    public class ClashResult : SavedItem
    {
        public ModelItem Item1 { get; set; }
        public ModelItem Item2 { get; set; }
        public ClashResultStatus Status { get; set; }
        public Point3D Center { get; set; }
        public double Distance { get; set; }
    }

    public static class ClashCurrentIssue
    {
        public static ClashTest CurrentTest { get; set; }
    }
}

namespace Autodesk.Navisworks.Api.Interop
{
    public class LcOpState { }

    /// <summary>Focuses the view on a clash; the view is not rebuilt, so nothing changes on screen.</summary>
    public class LcClCurrentIssue
    {
        public static LcClCurrentIssue GetInstance(LcOpState state) => new LcClCurrentIssue();

        public void SetCurrentIssueFromSavedItem(SavedItem item, int index, bool flag) { }

        public void OnGotFocus() { }
    }
}

namespace Autodesk.Navisworks.Api.Plugins
{
    public abstract class CommandHandlerPlugin
    {
        public abstract int ExecuteCommand(string name, params string[] parameters);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        /// <summary>
        /// name and developerId are discarded, as are the arguments of the ribbon and command
        /// attributes below; Navisworks uses them to register the plug-in, its ribbon and its
        /// commands.
        /// </summary>
        public PluginAttribute(string name, string developerId) { }
        public string DisplayName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonLayoutAttribute : Attribute
    {
        public RibbonLayoutAttribute(string resourceName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonTabAttribute : Attribute
    {
        public RibbonTabAttribute(string id) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute(string id) { }
        public string Icon { get; set; }
        public string LargeIcon { get; set; }
        public string ToolTip { get; set; }
    }
}
