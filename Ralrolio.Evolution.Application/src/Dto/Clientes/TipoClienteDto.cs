/*
 * Carries a customer type's data between layers: a company reference, a code, a description, and
 * the creation and last-modification dates and users. Each value sits in a private field behind a
 * plain get/set property. The MapFrom attribute ties the class to the TipoCliente entity type, and
 * it inherits BaseDto. Setters do no checks and raise no change notifications, so any value, null
 * included, is stored as given.
 */
using System;

using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Clientes;

using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(TipoCliente))]
    public class TipoClienteDto: BaseDto
    {
        #region Propiedades

        private EmpresaDto _Empresa;
        private string _Codigo;
        private string _Descripcion;
        /// <summary>
        /// Nullable, so a record with no creation date yet can be represented; it stays null until
        /// set.
        /// </summary>
        private DateTime? _FechaAlta;
        private DateTime? _FechaUltimaModificacion;
        private string _UsuarioAlta;
        private string _UsuarioModificacion;       

        #endregion

        #region Constructores

        public TipoClienteDto() : base()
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
        /// Shows only Descripcion. A null description formats as an empty string, because
        /// string.Format writes null arguments as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }

        #endregion
    }
}
