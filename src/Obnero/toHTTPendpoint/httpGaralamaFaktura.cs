/*
 * Declares httpGaralamaFaktura, which adds only an empty constructor to _innerHttpClass.
 */
using Obnero.Ortak;
using Obnero.toHTTPendpoint;

namespace Obnero.toHTTPendpoint
{
    public class httpGaralamaFaktura : _innerHttpClass
    {
        public httpGaralamaFaktura()
        {
        }
    }
}
