/*
 * Represents a customer zone for transfer between layers: company, code, description, and creation
 * and modification dates and users. MapFrom links it to the ZonaCliente entity, and it inherits
 * BaseDto. Properties are plain wrappers over private fields, with no validation and no change
 * notification, so whatever is assigned, null included, is read back unchanged.
 */
using System;

using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Clientes;

using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(ZonaCliente))]
    public class ZonaClienteDto: BaseDto
    {
        #region Propiedades
        
        /// <summary>
        /// Owning company as an EmpresaDto reference. It is null until set, and nothing here
        /// requires it.
        /// </summary>
        private EmpresaDto _Empresa;
        private string _Codigo;
        private string _Descripcion;
        private DateTime? _FechaAlta;
        private DateTime? _FechaUltimaModificacion;
        /// <summary>
        /// User names for creation and last change, stored as given with no format or length check.
        /// </summary>
        private string _UsuarioAlta;
        private string _UsuarioModificacion;
        
        #endregion
        
        #region Constructores
        
        public ZonaClienteDto() : base()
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
        
        #region Otros Métodos

        /// <summary>
        /// Formats Descripcion alone. string.Format turns a null description into an empty string,
        /// so ToString never returns null here.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }

        #endregion
    }    
}
