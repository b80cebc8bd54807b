/*
 * Holds one CuentaContableEmpresa: its Empresa, a CuentaContable, Cuenta and Subcuenta codes
 * chosen between by EsSubcuenta, a Descripcion, a Saldos collection, a Contrapartida summary, a
 * Procedencia and an optional InutilizadaDesde value. Only Cuenta, Descripcion, Saldos and
 * Contrapartida store into fields and notify; the other properties are auto-properties. ToString
 * uses EsSubcuenta to decide which code to show.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Maestros 
{
    [MapFrom(typeof(CuentaContableEmpresa))]
    public class CuentaContableEmpresaDto : BaseDto
    {
        #region Fields

        private string cuenta;
        private string descripcion;
        private ObservableCollection<SaldoDto> saldos;
        private CuentaContableEmpresaListDto contrapartida;

        #endregion

        #region Constructor

        /// <summary>
        /// Saldos is not created here, so it stays null until it is assigned.
        /// </summary>
        public CuentaContableEmpresaDto()
        {
        }

        #endregion

        #region Properties

        [ExplicitExpansion]
        public EmpresaDto Empresa { get; set; }
        [ExplicitExpansion]
        public CuentaContableDto CuentaContable { get; set; }
        public bool EsSubcuenta { get; set; }

		public string Cuenta
		{
			get { return cuenta; }
			set
			{
				cuenta = value;
				NotifyOfPropertyChange("Cuenta");
			}
		}
        /// <summary>
        /// Subcuenta has no backing field, so unlike Cuenta it raises no notification when it
        /// changes.
        /// </summary>
        public string Subcuenta { get; set; }

		/// <summary>
		/// By default, Required from System.ComponentModel.DataAnnotations rejects null, empty and
		/// whitespace-only descriptions.
		/// </summary>
		[Required]
		public string Descripcion
		{
			get { return descripcion; }
			set
			{
				descripcion = value;
				NotifyOfPropertyChange("Descripcion");
			}
		}

        public ObservableCollection<SaldoDto> Saldos 
		{
			get { return saldos; }
			set
			{
				saldos = value;
				NotifyOfPropertyChange("Saldos");
			}
		}

        [ExplicitExpansion]
        public CuentaContableEmpresaListDto Contrapartida 
		{
			get { return contrapartida; }
			set
			{
				contrapartida = value;
				NotifyOfPropertyChange("Contrapartida");
			}
		}

        [ExplicitExpansion]
        public CuentaContableProcedenciaDto Procedencia { get; set; }
        public System.Nullable<System.DateTime> InutilizadaDesde { get; set; }
        #endregion

        #region Methods

        public override string ToString()
        {

            // EsSubcuenta true with Subcuenta "4300001" and Descripcion "Alpha" gives "4300001 -
            // Alpha". When the flag is false, Cuenta is shown even if Subcuenta is set.
            return string.Format("{0} - {1}", (EsSubcuenta ? Subcuenta : Cuenta), Descripcion);
        }

        #endregion
    }
}
