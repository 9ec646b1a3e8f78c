// Host example: does Navisworks' part in starting the plug-in, through the Navisworks stand-in.
// Usage: NavisworksHost.exe model.xml            opens the model and runs the MireVo command
//        NavisworksHost.exe model.xml <folder>   writes the current test's clash images instead
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Clash;

static class Program
{
    static int Main(string[] args)
    {
        Application.ActiveDocument.OpenFile(args[0]);
        ClashCurrentIssue.CurrentTest = (ClashTest)Application.ActiveDocument.GetClash().TestsData.Tests[0];
        if (args.Length > 1)
        {
            new MireVo.ImageCreator().CreateImage(args[1]);
            return 0;
        }
        // Navisworks runs its plug-ins with visual styles on; the progress bar draws with them.
        System.Windows.Forms.Application.EnableVisualStyles();
        return new MireVo.MireVo().ExecuteCommand("MireVo");
    }
}
