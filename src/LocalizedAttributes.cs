using System;
using System.Linq;
using System.Text;
using Launcher.Properties;
using System.ComponentModel;

namespace Launcher
{
    /// <summary>
    /// This class allows you to look up the localized description.
    /// The attribute names the resource key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// No culture is passed, so the lookup uses the UI culture current when the attribute is
        /// constructed. An unknown key yields null.
        /// </summary>
        private static string Localize(string key)
        {
            return Resources.ResourceManager.GetString(key);
        }

        /// <summary>
        /// The key is resolved once, when reflection creates the attribute.
        /// </summary>
        public LocalizedDescriptionAttribute(string key)
            : base(Localize(key))
        {
        }
    }

    /// <summary>
    /// This class allows you to look up the localized displayname.
    /// The attribute names the resource key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute  
    {
        private static string Localize(string key)
        {
            return Resources.ResourceManager.GetString(key); 
        }

        /// <summary>
        /// Uses the same lookup and timing as the description attribute.
        /// </summary>
        public LocalizedDisplayNameAttribute(string key)
            : base(Localize(key))
        {
        }
    }

    /// <summary>
    /// This class allows you to look up the localized categories.
    /// The attribute names the resource key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {

        private static string Localize(string key)
        {
            return Resources.ResourceManager.GetString(key);
        }

        /// <summary>
        /// Uses the same lookup and timing as the description attribute.
        /// </summary>
        public LocalizedCategoryAttribute(string key)
            : base(Localize(key))
        {
        }
    }

  
}
