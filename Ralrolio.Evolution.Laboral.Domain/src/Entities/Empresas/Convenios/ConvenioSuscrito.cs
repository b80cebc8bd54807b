/*
 * Entity that only stores two string codes, CodigoWebExterno and CodigoConvenioSeguridadSocial,
 * with public setters and no checks.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    public class ConvenioSuscrito : Entity
    {
        public string CodigoWebExterno
        {
            get;
            set;
        }

        public string CodigoConvenioSeguridadSocial
        {
            get;
            set;
        }
    }
}
