// Stand-in for the 3D CAD program's API: a command the user can run.
using stdole;

namespace Inventor
{
    public abstract class ControlDefinition
    {
        internal ControlDefinition(string displayName, string internalName, string clientId)
        {
            DisplayName = displayName;
            InternalName = internalName;
            ClientId = clientId;
        }

        public string DisplayName { get; }

        public string InternalName { get; }

        public string ClientId { get; }

        public bool Enabled { get; set; } = true;

        public IPictureDisp StandardIcon { get; set; }

        public IPictureDisp LargeIcon { get; set; }

        internal ControlDefinitions Owner { get; set; }

        public void Execute() => Execute2(true);

        /// <summary>
        /// Runs the command at once; a disabled command does nothing.
        /// </summary>
        public void Execute2(bool synchronous)
        {
            if (Enabled) Run(new NameValueMap());
        }

        public void Delete() => Owner.Remove(this);

        protected abstract void Run(NameValueMap context);
    }
}
