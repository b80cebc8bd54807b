/*
 * A flat list row and the base of ClienteListDto. It holds identifiers, names, account, status and
 * country, all as strings, plus the integer id of a master record. TieneTerceroMaster is computed
 * from that id rather than stored. ToString joins the fiscal id with both names for display.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Mapping;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    public class TerceroListDto : BaseDto
    {
        #region Propiedades

        string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        string nifCif;
        public string NifCif
        {
            get { return nifCif; }
            set { nifCif = value; }
        }
        string nombre;
        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }
        string nombreComercial;
        public string NombreComercial
        {
            get { return nombreComercial; }
            set { nombreComercial = value; }
        }
        string cuenta;
        public string Cuenta
        {
            get { return cuenta; }
            set { cuenta = value; }
        }
        string estado;
        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        string identificacionFiscal;
        public string IdentificacionFiscal
        {
            get { return identificacionFiscal; }
            set { identificacionFiscal = value; }
        }
        string pais;
        public string Pais
        {
            get { return pais; }
            set { pais = value; }
        }
        /// <summary>
        /// Zero means no master record. An int field starts at zero, so a new instance reports
        /// TieneTerceroMaster as false until a nonzero id is assigned.
        /// </summary>
        int idTerceroMaster;
        public int IdTerceroMaster
        {
            get { return idTerceroMaster; }
            set { idTerceroMaster = value; }
        }

        /// <summary>
        /// Computed on each read, so it always agrees with IdTerceroMaster; a negative id also
        /// counts as having a master.
        /// </summary>
        public bool TieneTerceroMaster
        {
            get { return IdTerceroMaster != 0; }
        }
        #endregion
        #region Auxiliares

        /// <summary>
        /// Null parts render as empty, so NifCif "A1", Nombre "N" and a null NombreComercial give
        /// "A1 - N ", with a trailing space.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1} {2}", NifCif, Nombre, NombreComercial);
        }

        #endregion
    }
}
