/*
 * Base for observable objects: it raises PropertyChanged unless notifications are switched off,
 * and gives each instance its own Guid.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Newtonsoft.Json;


namespace Obnero.Ortak
{
    public class _TemelObje
        : INotifyPropertyChanged, I_UniqueId
    {

        public event PropertyChangedEventHandler PropertyChanged;

        [System.Text.Json.Serialization.JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        internal bool doDisableCangeNotification { get; set; }

        [Browsable(false)]
        [System.Text.Json.Serialization.JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public Guid UniqueId { get; private set; }

        public _TemelObje()
        {
            doDisableCangeNotification = false;
            // UniqueId is JSON-ignored and set here, so an object rebuilt from JSON through this
            // constructor gets a new Guid rather than the original's.
            UniqueId = Guid.NewGuid();
        }


        public void fnDisableChangeNotification(bool newState)
        {
            doDisableCangeNotification = newState;
        }


        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // While notifications are disabled, changes are dropped rather than queued, so nothing
            // is raised for them when notifications come back on.
            if (doDisableCangeNotification == true)
            {
                return;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
