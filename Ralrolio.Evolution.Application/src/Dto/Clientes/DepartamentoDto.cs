/*
 * Holds one department's company, code, description and audit stamps (creation and last-change
 * date and user) in plain backing fields. None of the setters validate or raise change
 * notification, so a bound view sees new values only when it reads them again. ToString joins the
 * code and description for display.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Mapping;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas; 

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    /// <summary>
    /// Department master entity; Empresa ties it to a company, and the audit fields are simple
    /// pass-through values.
    /// </summary>
    [MapFrom(typeof(Departamento))]
    public class DepartamentoDto : BaseDto
    {
        #region Propiedades

        /// <summary>
        /// Empresa may stay null; no member here requires a company to be set.
        /// </summary>
        EmpresaDto empresa;
        public EmpresaDto Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }
        string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        string descripcion;
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        /// <summary>
        /// Both stamps are nullable, so a record with no stamp keeps null rather than
        /// DateTime.MinValue.
        /// </summary>
        DateTime? fechaAlta;
        public DateTime? FechaAlta
        {
            get { return fechaAlta; }
            set { fechaAlta = value; }
        }
        DateTime? fechaUltimaModificacion;
        public DateTime? FechaUltimaModificacion
        {
            get { return fechaUltimaModificacion; }
            set { fechaUltimaModificacion = value; }
        }
        string usuarioAlta;
        public string UsuarioAlta
        {
            get { return usuarioAlta; }
            set { usuarioAlta = value; }
        }
        string usuarioModificacion;
        public string UsuarioModificacion
        {
            get { return usuarioModificacion; }
            set { usuarioModificacion = value; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Shown as "Codigo - Descripcion", e.g. "01 - Ventas"; this is the text
        /// DepartamentoAsociadoDto does not use, since it shows only the description.
        /// </summary>
        public override string ToString()
        {
            // string.Format turns null arguments into empty text, e.g. Codigo "01" with a null
            // Descripcion gives "01 - ".
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
        #endregion
    }
}
