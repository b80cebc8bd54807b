/*
 * Builds CuentaContableEmpresa records that tie an account to an Empresa; each overload calls the
 * one with fewer parameters and then fills in more fields, so every result starts with an empty
 * Saldos list. CreateSaldo builds a zero balance for one fiscal year on its own.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class CuentaContableFactory
    {
        public static CuentaContableEmpresa CreateCuentaContable()
        {
            var cuentaContable = new CuentaContableEmpresa();

            cuentaContable.Saldos = new List<Saldo>();

            return cuentaContable;
        }

        public static CuentaContableEmpresa CreateCuentaContable(Empresa empresa)
        {
            var cuentaContable = CreateCuentaContable();

            cuentaContable.Empresa = empresa;
            cuentaContable.Saldos = new List<Saldo>();

            return cuentaContable;
        }

        public static CuentaContableEmpresa CreateCuentaContable(CuentaContable cuentaContable, Empresa empresa)
        {
            var empresaCuenta = CreateCuentaContable(empresa);

            empresaCuenta.CuentaContable = cuentaContable;
            // A null cuentaContable fails here with NullReferenceException.
            empresaCuenta.Descripcion = cuentaContable.Descripcion;
            empresaCuenta.Saldos = new List<Saldo>();
            return empresaCuenta;
        }

        public static CuentaContableEmpresa CreateCuentaContable(CuentaContable cuentaContable, Empresa empresa, bool EsSubcuenta)
        {
            var empresaCuenta = CreateCuentaContable(cuentaContable, empresa);

            empresaCuenta.EsSubcuenta = EsSubcuenta;

            // For a subaccount the source code goes into Subcuenta and Cuenta is blanked, e.g.
            // source Cuenta "430" gives Cuenta "" and Subcuenta "430"; otherwise Cuenta gets "430"
            // and Subcuenta keeps whatever value it had.
            if (EsSubcuenta)
            {
                empresaCuenta.Cuenta = string.Empty;
                empresaCuenta.Subcuenta = cuentaContable.Cuenta;
            }
            else
            {
                empresaCuenta.Cuenta = cuentaContable.Cuenta;
            }

            return empresaCuenta;
        }

        /// <summary>
        /// The new balance is not added to any account's Saldos; the caller attaches it.
        /// </summary>
        public static Saldo CreateSaldo(EjercicioFiscal ejercicio)
        {
            var saldo = new Saldo();

            saldo.Ejercicio = ejercicio;
            saldo.Valor = 0;

            return saldo;
        }
    }
}
