/*
 * Device profile names declared without wire-name attributes, unlike the neighbouring enums;
 * Unknown is 0, the default value.
 */
namespace OneApp.Dratedex.Api.Core;

public enum ProfileName {
    Unknown,
    AssociationProfile,
    BluetoothSettingsProfile,
    CredentialProfile,
    DlnaSettingsProfile,
    FactoryResetProfile,
    HarvestSettingsProfile,
    LineInSettingsProfile,
    LogReportingProfile,
    ModulesInformationProfile,
    NetworkSettingsProfile,
    PowerManagementProfile,
    RegionalSettingsProfile,
    SoftwareUpdateProfile,
    TriggerProfile,
}
