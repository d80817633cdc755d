/*
 * Holds, for an entity field, how required it is and how it is affected; the effect defaults to
 * NoChange when none is given.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;

namespace Is3.Desc
{
    public class EntityDescription
    {
        public enGrk FieldGerekliligi { get; private set; }
        public enEtki NasilEtkileniyor { get; private set; }

        public EntityDescription(enGrk fieldGerekliligi, enEtki etkilemeTipi = enEtki.NoChange)
        {
            this.FieldGerekliligi = fieldGerekliligi;
            this.NasilEtkileniyor = etkilemeTipi;
        }
    }
}
