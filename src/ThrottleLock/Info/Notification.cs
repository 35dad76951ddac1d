using Microsoft.Win32;

namespace ThrottleLock.Info
{
    /// <summary>
    /// One card of the info layer. What it shows comes from the phone's state registry, read each
    /// time it is asked, so the card follows the phone. It is Visible when it has something to
    /// show.
    /// </summary>
    public abstract class Notification
    {
        protected Form1 Parent;
        private string icon;

        protected Notification(Form1 parent, string icon)
        {
            Parent = parent;
            this.icon = icon;
        }

        public abstract bool Visible { get; }
        public abstract string Tittle { get; }
        public abstract string Body { get; }

        public Png Icon
        {
            get { return Parent.loadImage(icon, true); }
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// A value under HKEY_CURRENT_USER, or null when it is not there.
        /// </summary>
        protected static object State(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }
    }
}
