namespace ZenleNia
{
    /// <summary>
    /// Loads the app configuration, then fills the string, colour and settings managers from the
    /// files it lists.
    /// </summary>
    public interface IConfigurationManager
    {
        void ReadConfiguration(string path);
        void InitializeStringManager();
        void InitializeFormsColorManager();
        void InitializeSettingsManager();
    }
}
