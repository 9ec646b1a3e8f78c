namespace MireVo;

internal static class Constant
{
    //основа
    public const string DorriTiaSubDir = "DorriTia";

    //для локальной лицензии
    public const string LocLic_FLicName = "RlocLic.lic";

    //для лицензии в интернете
    public const string InetLic_FLicName = "RinetLic.lic";
    public const string InetLic_HKey = @"Software\Microsoft\Shared";

    /// <summary>
    /// A literal string giving "%AppData%\DorriTia\Lic\"; the variable is not expanded here, and the
    /// trailing backslash lets a file name be appended.
    /// </summary>
    public const string InetLic_DorriTiaLicSubDir =
        "%AppData%" + "\\" + DorriTiaSubDir + "\\" + "Lic" + "\\";

    //для плагина
    public const string ModuleName = "DorriTia_Общие";
    public const string ModuleNameRu = "Общие";
    /// <summary>
    /// Gives "1.Общие".
    /// </summary>
    public const string ModuleNameStat = "1." + ModuleNameRu;

    public const string LicWorker_FLicName = "RevitLicCommon.lic";
    public const string LicWorker_FTempLicName = "gendataCommon";
    public const string LicWorker_FCheckLicName = "cdataCommon";
    public const string LicWorker_HParam = "OfficeBalancedUI";
    public const string DataDE_sModN2 = "0H/JKi3tbJZi17UGpJNwrX0d3ZjWu86pybPTHEyxOnaxo9l+XCF6H/WNWGe2HqxVvfvhLRYauPyZo8AannmWHQ==";
}
