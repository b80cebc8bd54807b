/*
 * Carries a note type's data: company, code, description, seven AplicarEn flags, and the creation
 * and modification dates and users. It is linked by MapFrom to the TipoNota entity and inherits
 * BaseDto. Every property is a plain get/set over its own private field, with no validation or
 * change notification. Callers therefore read back exactly what they stored, null included.
 */
using System;

using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Clientes;

using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(TipoNota))]
    public class TipoNotaDto : BaseDto
    {
        /// <summary>
        /// Reference to the owning company's DTO. It can be null, and ToString does not use it.
        /// </summary>
        private EmpresaDto _Empresa;
        private string _Codigo;
        private string _Descripcion;
        /// <summary>
        /// The seven AplicarEn flags are independent bools that all start false. Nothing here keeps
        /// them consistent with one another, so any mix, including all off, is possible.
        /// </summary>
        private bool _AplicarEnOferta;
        private bool _AplicarEnPedido;
        private bool _AplicarEnAlbaran;
        private bool _AplicarEnFactura;
        private bool _AplicarEnCliente;
        private bool _AplicarEnProveedor;
        private bool _AplicarEnArticulo;
        /// <summary>
        /// Nullable dates: null means no value was assigned, which is distinct from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _FechaAlta;
        private DateTime? _FechaUltimaModificacion;
        /// <summary>
        /// Audit user names, stored as plain strings with no format check.
        /// </summary>
        private string _UsuarioAlta;
        private string _UsuarioModificacion;

        #region Constructores

        public TipoNotaDto() : base()
        { 
        }

        #endregion

        #region Getters y Setters

        public EmpresaDto Empresa
        {
            get { return _Empresa; }
            set { _Empresa = value; }
        }

        public string Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Descripcion
        {
            get { return _Descripcion; }
            set { _Descripcion = value; }
        }

        public bool AplicarEnOferta
        {
            get { return _AplicarEnOferta; }
            set { _AplicarEnOferta = value; }
        }

        public bool AplicarEnPedido
        {
            get { return _AplicarEnPedido; }
            set { _AplicarEnPedido = value; }
        }

        public bool AplicarEnAlbaran
        {
            get { return _AplicarEnAlbaran; }
            set { _AplicarEnAlbaran = value; }
        }

        public bool AplicarEnFactura
        {
            get { return _AplicarEnFactura; }
            set { _AplicarEnFactura = value; }
        }

        public bool AplicarEnCliente
        {
            get { return _AplicarEnCliente; }
            set { _AplicarEnCliente = value; }
        }

        public bool AplicarEnProveedor
        {
            get { return _AplicarEnProveedor; }
            set { _AplicarEnProveedor = value; }
        }

        public bool AplicarEnArticulo
        {
            get { return _AplicarEnArticulo; }
            set { _AplicarEnArticulo = value; }
        }

        public DateTime? FechaAlta
        {
            get { return _FechaAlta; }
            set { _FechaAlta = value; }
        }

        public DateTime? FechaUltimaModificacion
        {
            get { return _FechaUltimaModificacion; }
            set { _FechaUltimaModificacion = value; }
        }

        public string UsuarioAlta
        {
            get { return _UsuarioAlta; }
            set { _UsuarioAlta = value; }
        }

        public string UsuarioModificacion
        {
            get { return _UsuarioModificacion; }
            set { _UsuarioModificacion = value; }
        }        

        #endregion

        /// <summary>
        /// Displays just Descripcion. With a null description the result is an empty string rather
        /// than an exception.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }
    }
}
