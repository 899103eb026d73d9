namespace _1W340.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Sets every setting to its own value, so that Save writes each one: Mono's settings
        /// provider writes an unchanged setting as an empty value, which the next start cannot
        /// convert.
        /// </summary>
        public Settings()
        {
            foreach (global::System.Configuration.SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
        }
    }
}
