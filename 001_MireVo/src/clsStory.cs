using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Interop;
using Autodesk.Navisworks.Api.Plugins;
using Microsoft.Office.Interop.Excel;
using Application = Autodesk.Navisworks.Api.Application;
using Comment = Autodesk.Navisworks.Api.Comment;
using MessageBox = System.Windows.Forms.MessageBox;

namespace MireVo;

/// <summary>
/// TypeStory
/// </summary>
public enum TypeStory
{
    /// <summary>
    /// Values start at 1, so an unset field (0) matches no member.
    /// </summary>
    comment = 1,
    done = 2,
    acceptable = 3,
    responsible = 4
}

/// <summary>
/// TypeDone
/// </summary>
public enum TypeDone
{
    /// <summary>
    /// Here too, 0 means neither Yes nor No.
    /// </summary>
    Yes = 1,
    No = 2
}

/// <summary>
/// TypeAcceptable
/// </summary>
public enum TypeAcceptable
{
    Yes = 1,
    No = 2
}
