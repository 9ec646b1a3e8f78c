/*
 * Plain data types for recording clash work-sharing history, with no logic beyond constructors
 * that copy their arguments into public fields. Each record type carries a date string, a user
 * name and, except Story, the two element ids of a clash pair. WorkSharingInfo groups a list of
 * Story entries with one Done, Acceptable and Responsible record for a single id pair, and
 * WorkSharingInfos collects these per-pair entries.
 */
using System.Collections.Generic;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Interop;
using Autodesk.Navisworks.Api.Plugins;
using Microsoft.Office.Interop.Excel;
using Application = Autodesk.Navisworks.Api.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace MireVo;

/// <summary>
/// TypeStory
/// </summary>
public enum TypeStory
{
    /// <summary>
    /// Numbering starts at 1, so default(TypeStory), which is 0, matches no named member; TypeDone
    /// and TypeAcceptable follow the same rule.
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

/// <summary>
/// Допустимая коллизия: пара id элементов
/// </summary>
public class AcceptableClash
{
    /// <summary>
    /// The ids are stored in the order given with no normalization, so (a, b) and (b, a) are
    /// different values to this class.
    /// </summary>
    public string id1;
    public string id2;
    public AcceptableClash(string id1, string id2)
    {
        this.id1 = id1;
        this.id2 = id2;
    }
}

/// <summary>
/// Запись журнала коллизии
/// </summary>
public class Story
{
    /// <summary>
    /// Holds the constructor's date argument as a plain string; no date format is checked here.
    /// </summary>
    public string data;
    public string nameuser;
    public string comment;
    public TypeStory typeStory;
    public Story(string date, string nameuser, string comment, TypeStory typeStory)
    {
        data = date;
        this.nameuser = nameuser;
        this.comment = comment;
        this.typeStory = typeStory;
    }
}

/// <summary>
/// Отметка об обработке коллизии
/// </summary>
public class Done
{
    public string data;
    public string nameuser;
    public TypeDone typeDone;
    public string id1;
    public string id2;
    public Done(string date, string nameuser, TypeDone typeDone, string id1, string id2)
    {
        data = date;
        this.nameuser = nameuser;
        this.typeDone = typeDone;
        this.id1 = id1;
        this.id2 = id2;
    }
}

/// <summary>
/// Отметка о допустимости коллизии
/// </summary>
public class Acceptable
{
    public string data;
    public string nameuser;
    public TypeAcceptable typeAcceptable;
    public string comment;
    public string id1;
    public string id2;
    public Acceptable(string date, string nameuser, TypeAcceptable typeAcceptable, string comment, string id1, string id2)
    {
        data = date;
        this.nameuser = nameuser;
        this.typeAcceptable = typeAcceptable;
        this.comment = comment;
        this.id1 = id1;
        this.id2 = id2;
    }
}

/// <summary>
/// Назначение ответственного за коллизию
/// </summary>
public class Responsible
{
    public string data;
    public string nameuser;
    public string responsible;
    public string id1;
    public string id2;
    public Responsible(string date, string nameuser, string responsible, string id1, string id2)
    {
        data = date;
        this.nameuser = nameuser;
        this.responsible = responsible;
        this.id1 = id1;
        this.id2 = id2;
    }
}

/// <summary>
/// История работы с одной парой элементов
/// </summary>
public class WorkSharingInfo
{
    public string id1;
    public string id2;
    /// <summary>
    /// Only the constructor's list reference is stored, not a copy, and it is not checked for null.
    /// </summary>
    public List<Story> ListStory;
    /// <summary>
    /// Unlike stories, done, acceptable and responsible each hold a single record per pair, or
    /// null.
    /// </summary>
    public Done done;
    public Acceptable acceptable;
    public Responsible responsible;
    public WorkSharingInfo(string id1, string id2, List<Story> ListStory, Done done, Acceptable acceptable, Responsible responsible)
    {
        this.id1 = id1;
        this.id2 = id2;
        this.ListStory = ListStory;
        this.done = done;
        this.acceptable = acceptable;
        this.responsible = responsible;
    }
}

/// <summary>
/// История работы со всеми парами объекта
/// </summary>
public class WorkSharingInfos
{
    /// <summary>
    /// Starts as an empty list, so entries can be added to a new instance without a null check.
    /// </summary>
    public List<WorkSharingInfo> ListWorkSharingInfo = new List<WorkSharingInfo>();
}
