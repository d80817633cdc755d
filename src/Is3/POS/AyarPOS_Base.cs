/*
 * Base for POS device settings; validation accepts everything unless a derived class overrides it.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.POS
{
    public class AyarPOS_Base:_TemelObje
    {
        public virtual long EnjamynGornusi { set; get; }
        public virtual bool AreSettingsValid()
        {
            return true;
        }
    }
}
