namespace ThrottleLock.Info
{
    /// <summary>
    /// A card for a count the phone keeps, such as missed calls: shown while the count is above
    /// zero, with the count in its body ("1 missed call", "3 missed calls").
    /// </summary>
    public abstract class CountNotification : Notification
    {
        private string key, name, tittle, one, many;

        protected CountNotification(Form1 parent, string icon, string key, string name, string tittle, string one, string many)
            : base(parent, icon)
        {
            this.key = key;
            this.name = name;
            this.tittle = tittle;
            this.one = one;
            this.many = many;
        }

        public int Count
        {
            get
            {
                object v = State(key, name);
                return v is int ? (int)v : 0;
            }
        }

        public override bool Visible { get { return Count > 0; } }
        public override string Tittle { get { return tittle; } }
        public override string Body
        {
            get
            {
                int count = Count;
                return count + " " + (count == 1 ? one : many);
            }
        }
    }
}
