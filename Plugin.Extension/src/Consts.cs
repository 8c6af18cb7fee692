namespace Plugin.Extension
{
    /// <summary>
    /// Fixed plugin settings compiled into the assembly; changing any value requires a rebuild.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// ID в таблице LicensePlugins, который находится на стороне лицензионного сервера
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        /// <summary>
        /// Пин код встроенного пользопателя iiko для подключения
        /// </summary>
        public const string IikoUserPin = "<IIKO_USER_PIN>";

        /// <summary>
        /// Ссылка для отправки ошибок в Sentry
        /// </summary>
        public const string SentryDsn = "https://<SENTRY_KEY>@sentry.example/49";

        /// <summary>
        /// ELK
        /// </summary>
        public const string ElkUrl = "https://logs.example";

        /// <summary>
        /// Версия плагина (релиза)
        /// </summary>
        public const string ReleaseVersion = "0.5.45";

        /// <summary>
        /// Способ публикации
        /// </summary>
        public const string ReleaseType = "dev";

        /// <summary>
        /// Имя проекта
        /// </summary>
        public const string ProjectName = "iiko-ixtano";

        /// <summary>
        /// Для фильтрации в ELK
        /// </summary>
        public const string SourceName = "plugin";

        /// <summary>
        /// Имя плагина
        /// </summary>
        public const string PluginName = "IxtanoPlugin";
    }
}
