/*
 * A flat account summary with codes, a description, the EsSubCuenta flag and a double Saldo,
 * referenced by CuentaContableEmpresaDto and TerceroDto. It carries no MapFrom attribute.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
	public class CuentaContableEmpresaListDto : BaseDto
    {
        #region Properties

        public string Cuenta { get; set; }
        public string Subcuenta { get; set; }
		public string Descripcion { get; set; }
        public bool EsSubCuenta { get; set; }
        public double Saldo { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Shows only the code selected by EsSubCuenta, with no description.
            return string.Format("{0}", (EsSubCuenta ? Subcuenta : Cuenta));
        }

        #endregion
    }
}
