namespace OneApp.SharedPlatforms.Models.Permissions;

/// <summary>
/// Model class that contains the status of a single
/// permission. It also contains statuses that are
/// only valid on platforms, and in those cases the
/// amount of data available is limited.
/// </summary>
public class AppPermissionStatus
{
    // Constructor is private, to make sure that client code uses
    // the creator methods
    private AppPermissionStatus(bool isGranted, bool shouldShowRationale, bool isDeterminedAndDenied) : base()
    {
        // Each creator passes false for the other platform's flag, so only the current platform's
        // flag can be true.
        IsGranted = isGranted;
        // CreateDefaultStatus passes all false, so a missing permission service reads as not
        // granted, with no rationale and no recorded denial.
        OnlyAndroid_ShouldShowRationale = shouldShowRationale;
        OnlyiOS_IsDeterminedAndDenied = isDeterminedAndDenied;
    }

    /// <summary>
    /// True if the permission has been granted.
    /// Valid for Android, and iOS.
    /// </summary>
    public bool IsGranted { get; }

    /// <summary>
    /// True if the phone doesn't know, or doesn't care.
    /// </summary>
    public bool NotDetermined { get; }

    /// <summary>
    /// This is a only valid on Android.
    /// According to Google's specification, this flag should be
    /// shown when the user previously denies the permission.
    /// The idea is to provide further explanation to the user
    /// about WHY it might be useful to grant the permission.
    /// Presumably, this replaces showing an Alert that displays
    /// an explanation.
    /// </summary>
    public bool OnlyAndroid_ShouldShowRationale { get; }

    /// <summary>
    /// This is a only valid on iOS
    /// According to Google, there are some cases where the user
    /// will be asked for a permission, and he might just say No.
    /// This property is true in those cases where this has happened.
    /// </summary>
    public bool OnlyiOS_IsDeterminedAndDenied { get; }

    /// <summary>
    /// Creator method for iOS
    /// </summary>
    /// <param name="isGranted"></param>
    /// <param name="isDeterminedAndDenied">True if the system
    /// has asked for the permission, and the user has denied it.</param>
    /// <returns></returns>
    public static AppPermissionStatus CreateIOSStatus(bool isGranted, bool isDeterminedAndDenied)
        => new AppPermissionStatus(isGranted, false, isDeterminedAndDenied);

    /// <summary>
    /// Creator method for Android.
    /// </summary>
    /// <param name="isGranted"></param>
    /// <param name="shouldShowRationale"></param>
    /// <returns></returns>
    public static AppPermissionStatus CreateAndroidStatus(bool isGranted, bool shouldShowRationale)
        => new AppPermissionStatus(isGranted, shouldShowRationale, false);

    /// <summary>
    /// To be used in iOS emulator and other settings where the
    /// permission service is not available. The status is set to
    /// all False.
    /// </summary>
    /// <returns></returns>
    public static AppPermissionStatus CreateDefaultStatus()
        => new AppPermissionStatus(false, false, false);
}
