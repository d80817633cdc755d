/*
 * Holds the local passport's unique id, read once in the constructor into database_projection_id.
 */
using UtilsTorrizo;

namespace Obnero.toHTTPendpoint
{
    public class _innerHttpPassport
    {
        public string database_projection_id { get; set; }

        public _innerHttpPassport()
        {
            this.database_projection_id = Is3.VMler.vmHttpServer.LocalPassport.localuniqueid.SafeString();
        }
    }
}
