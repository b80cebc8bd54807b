/*
 * Stores a certificate record as a plain entity with a Descripcion, a NifCif and a Serial, with no
 * checks or behaviour; RalrolioUser keeps a list of these.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Authentication
{
    public class Certificado : Entity
    {
        private string descripcion;
        private string nifCif;
        private string serial;

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public string NifCif
        {
            get { return nifCif; }
            set { nifCif = value; }
        }

        public string Serial
        {
            get { return serial; }
            set { serial = value; }
        }
    }
}
