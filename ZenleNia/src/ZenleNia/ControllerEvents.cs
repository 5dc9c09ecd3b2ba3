namespace ZenleNia
{
    /// <summary>
    /// The user actions a controller reports on.
    /// </summary>
    public enum ControllerEvents
    {
        TryLogin,
        TryEnroll,
        RegisterAndDispense,
        TryUpdate,
        Logout
    }

    /// <summary>
    /// What a screen should show after a controller call.
    /// </summary>
    public enum ControllerUiResponse
    {
        CardRegistered,
        CardNotRegistered,
        InvalidCard,
        Exception,
        LockedDevice,
        ActivationCodeExists,
        NoActivationCode,
        ActivationCodeValid,
        ActivationCodeInvalid,
        LoginSucceeded,
        LoginFailed,
        ValidatePinSucceeded,
        ValidatePinFailed,
        EnrollSucceeded,
        EnrollFailed,
        RegisterAndDispenseFailed,
        TryUpdateSucceeded,
        TryUpdateFailed,
        FetchInfoSucceeded,
        FetchInfoFailed,
        OutputFieldUpdated
    }
}
