/*
 * Keeps the per-fiscal-year balance table Saldoes in step with the accounting entries, and helps
 * look up ledger accounts. ReCalculaSaldosDeUnEjercicio collects every subaccount of the year's
 * company and hands the ids to CalculaSaldo. CalculaSaldo runs three raw SQL statements in one
 * transaction: it deletes the old balances, inserts subaccount balances from the entries, then
 * inserts each account's balance by summing the subaccount balances whose code starts with the
 * account code. For searches, FormatCuentaContable expands "+" in a typed code to zeros up to the
 * company's subaccount length from GetNivelSubcuentasHasta, and BuscarCuentaContable uses the
 * expanded code.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using System.Data.SqlClient;

namespace Ralrolio.Evolution.Domain.Business.Implementation
{
	public class CuentaYSubcuentaService: ICuentaYSubcuentaService, IDbContextScoped
	{
		/// <summary>
		/// The single entry point for all ORM reads. CalculaSaldo also takes its database
		/// connection string from it.
		/// </summary>
		private readonly IRepositoryFactory RepositoryFactory;
		public CuentaYSubcuentaService(IRepositoryFactory repositoryFactory)
		{
            this.RepositoryFactory = repositoryFactory;
		}


        /// <summary>
        /// Loads the fiscal year only to find its company. The subaccount ids are materialised with
        /// ToList before CalculaSaldo runs, so every subaccount of the company is recalculated for
        /// this year.
        /// </summary>
        public void ReCalculaSaldosDeUnEjercicio(int IdEjercicio)
        {
            EjercicioFiscal ef = RepositoryFactory.GetById<EjercicioFiscal>(IdEjercicio);
            IQueryable<CuentaContableEmpresa> listaCuentas = RepositoryFactory.GetAll<CuentaContableEmpresa>().Where(c => c.Empresa.Id == ef.Empresa.Id && c.EsSubcuenta);
            IList<int> listaIdsSubcuentas = listaCuentas.Select(c => c.Id).ToList();
            CalculaSaldo(listaIdsSubcuentas, IdEjercicio);
        }

        //calcula el saldo desde las subcuentas hasta las cuentas
        public void CalculaSaldo(IList<int> IdsSubcuentas,int IdEjercicio)
        {
            
            //se comprueba si la lista de subcuentas es nula o tiene cero elementos
            if (IdsSubcuentas == null || IdsSubcuentas.Count == 0) return;

            
            // Needed for the company id used in both account subqueries.
            EjercicioFiscal ef = RepositoryFactory.GetById<EjercicioFiscal>(IdEjercicio);
            
            //se calcula el saldo de las subcuentas sacando los datos de la tabla de apuntes contables
            //se calculan los saldos de las cuentas padre de las subcuentas
            string subcuentas = String.Empty;
            // Builds a comma-separated id list for SQL IN clauses, e.g. ids 12, 15 and 20 give
            // "12, 15, 20". The list is never empty here because of the early return.
            foreach (int idSubcuenta in IdsSubcuentas)
            {
                if (!String.IsNullOrEmpty(subcuentas))
                    subcuentas += ", ";

                subcuentas += idSubcuenta;
            }
            //las cuentas que contienen una de las subcuentas
            //se buscan las cuentas en base a las subcuentas proporcionadas
            string listaCuentas =
                String.Format(@" select Id from " +
                               " (" +
                               "  select A.Id, B.Subcuenta from " +
                               "  (" +
                               "   select Id, Cuenta from [dbo].[CuentaContableEmpresas] where Empresa_Id={0} and Cuenta is not null" +
                               "  ) A" +
                               "  left outer join" +
                               "  (" +
                               "   select Subcuenta from [dbo].[CuentaContableEmpresas]" +
                               "   where Id in ({1})" +
                               " ) B" +
                               "  on B.Subcuenta like concat(A.Cuenta,'%')" +
                               ") X "                               
                , ef.Empresa.Id, subcuentas);



            //los objetos ADO.NET usados
            SqlConnection conexion = new SqlConnection(((IUnitOfWorkRepository)RepositoryFactory.GetRepository<CuentaContableEmpresa>()).UnitOfWork.GetConnectionString());
            // The connection string comes from the repository's unit of work. The statements below
            // therefore run on their own ADO.NET connection and transaction, and the cast throws
            // if the repository does not implement IUnitOfWorkRepository.
            SqlCommand comando;
            try
            {                
                comando = new SqlCommand();
                comando.Connection = conexion;
                conexion.Open();                


                // All three statements share this transaction. If any of them throws, Commit is
                // never reached, and disposing the connection in finally rolls the work back,
                // leaving the previous balances in place.
                comando.Transaction = conexion.BeginTransaction();
                //eliminiamos los saldos de las subcuentas y de sus cuentas
                comando.CommandText = String.Format("DELETE from [dbo].[Saldoes] where Ejercicio_Id={0} and (CuentaContableEmpresa_Id in ({1}) or CuentaContableEmpresa_Id in ({2}) );", IdEjercicio, subcuentas,listaCuentas);
                // Deleting first means the following inserts never add a second row for the same
                // account and year. The listaCuentas text is nested here as a subquery, not run on
                // its own.
                comando.ExecuteNonQuery();

                //calculamos el saldo de las subcuentas
                comando.CommandText = String.Format("insert into [dbo].[Saldoes] " +
                        " (Valor, Version, Ejercicio_Id, CuentaContableEmpresa_Id) " +
                        " Select isnull(isnull(sum(Debe), 0) - isnull(sum(Haber), 0),0)" +
                        " as Saldo, 0, {0}, Subcuenta_Id from [dbo].[ApunteContables] " +
                        " where AsientoContable_Id in (select Id from [dbo].[AsientoContables] where EjercicioFiscal_Id={0}) " +
                        " and Subcuenta_Id in ({1}) " +
                        " group by Subcuenta_Id;", IdEjercicio, subcuentas);
                // Each subaccount balance is sum(Debe) minus sum(Haber) over the entries of this
                // year's journal entries. For example, Debe 100 and 50 with Haber 30 gives 120.
                // isnull turns a missing side into 0. A subaccount with no entries in the year
                // gets no row.
                comando.ExecuteNonQuery();

                //calculamos el saldo de las cuentas
                comando.CommandTimeout = 120;
                //suma cada una de las cuentas de las subcuentas
                comando.CommandText = String.Format(@"insert into [dbo].[Saldoes] " +
                        " (Valor, Version, Ejercicio_Id, CuentaContableEmpresa_Id) " +
                        " select isnull(sum(B.Valor), 0), 0, {0}, Id from " +
                        " (" +
                        "  select Id, Cuenta from [dbo].[CuentaContableEmpresas] where Empresa_Id={1} and Cuenta is not null" +
                        " ) A" +
                        " left outer join" +
                        " (" +
                        "  select CuentaContableEmpresas.Subcuenta, Saldoes.Valor from [dbo].[Saldoes] left outer join [dbo].[CuentaContableEmpresas] on Saldoes.CuentaContableEmpresa_Id=CuentaContableEmpresas.Id " +
                        "  where Saldoes.Ejercicio_Id={0} " +
                        " ) B" +
                        " on B.Subcuenta like concat(A.Cuenta,'%') " +
                        " where Id in ({2})" +
                        " group by Id;", IdEjercicio, ef.Empresa.Id, listaCuentas);

                comando.ExecuteNonQuery();
                comando.Transaction.Commit();
                conexion.Close();

            }
            finally
            {
                if (conexion != null)
                    conexion.Dispose();                
            }            
        }

        //busca las cuentas contables y las formatea
        public IQueryable<CuentaContableEmpresa> BuscarCuentaContable(string codigo, int IdEmpresa)
        {
            //nos aseguramos de que llega en el formato correcto
            string codigoFormateado = FormatCuentaContable(codigo,IdEmpresa);
            //se comprueba si la subcuenta comienza por codigo y pertenece a la misma empresa,o si la cuenta contiene codigo y es de la misma empresa
            //en cualquiero caso tiene que ser una subcuenta
            Expression<Func<CuentaContableEmpresa, bool>> UserByCuentaHaciaBusqueda = (CuentaContableEmpresa x) => x.EsSubcuenta &&
                                                                                                                   x.Empresa.Id==IdEmpresa &&
                                                                                                                   (String.IsNullOrEmpty(codigo) || x.Subcuenta.StartsWith(codigoFormateado) || x.Descripcion.Contains(codigoFormateado));
            Specification<CuentaContableEmpresa> SubcuentaSpec = new DirectSpecification<CuentaContableEmpresa>(UserByCuentaHaciaBusqueda);
            IQueryable<CuentaContableEmpresa> listaSubcuentas = RepositoryFactory.GetAllMatching(SubcuentaSpec);
            return listaSubcuentas;
           
        }

        /// <summary>
        /// Returns the company's NivelSubcuentasHasta, the target code length used by
        /// FormatCuentaContable. A null or non-positive value, or no matching company, gives 6, so
        /// the result is never null.
        /// </summary>
        public int? GetNivelSubcuentasHasta(int IdEmpresa)
        {
            Expression<Func<Empresa, bool>> UserByEmpresa = e => e.Id == IdEmpresa;
            Specification<Empresa> empresaSpecification = new DirectSpecification<Empresa>(UserByEmpresa);
            int? nivel=RepositoryFactory.GetAllMatching(empresaSpecification).Select(e => e.NivelSubcuentasHasta).FirstOrDefault();
            return (nivel == null || nivel <= 0) ? 6 : nivel;
        }

        /// <summary>
        /// Codes that are null or contain no "+" come back unchanged. The first "+" becomes enough
        /// zeros to make the code reach the company's length, and any later "+" signs are dropped.
        /// </summary>
        public string FormatCuentaContable(string codigo,int IdEmpresa)
        {
            string cuentaFormateada = codigo;
            string simbolo = "+";
            //se comprueba que contenga el simbolo
            if (cuentaFormateada != null && cuentaFormateada.IndexOf(simbolo) != -1)
            {
                int totalLongitud = cuentaFormateada.Length;
                char caracterRelleno = '0';
                
                //se obtiene el nivel de subcuenta hasta dentro de la empresa
                int? nivelSubcuentas = GetNivelSubcuentasHasta(IdEmpresa);
                int? nivelHasta=nivelSubcuentas-totalLongitud;

                //si es menor de 0 lo cambiamos por el caracter de relleno
                if (nivelHasta == null || nivelHasta<0)
                    cuentaFormateada = cuentaFormateada.Replace(simbolo, caracterRelleno.ToString());
                else
                {
                    //se separa el codigo por los caracteres que contenga
                    int numeroSimbolos = cuentaFormateada.Split('+').Length - 1;

                    //se va sustituyendo el simbolo por el caracter de relleno multplicado por el numero de simbolos
                    string relleno = new string(caracterRelleno, nivelSubcuentas.Value - ((totalLongitud - numeroSimbolos)));

                    if (numeroSimbolos == 1)
                        cuentaFormateada = cuentaFormateada.Replace(simbolo, relleno);
                    else
                    {
                        
                        // Only the first "+" is padded; the Replace with null removes the rest.
                        // With length 6, "4+3+1" has 3 digits and gets "000": "4+" becomes "4000",
                        // "3+1" becomes "31", and the result is "400031".
                        int indexFirst=cuentaFormateada.IndexOf(simbolo);
                        string primera = cuentaFormateada.Substring(0, indexFirst + 1);
                        primera = primera.Replace(simbolo, relleno);
                        string segunda = cuentaFormateada.Substring(indexFirst + 1, cuentaFormateada.Length- (indexFirst + 1));
                        segunda=segunda.Replace(simbolo, null);
                        cuentaFormateada = primera + segunda;
                    }
                }
            }
            return cuentaFormateada;
        }


        //busca aquellas subcuentas cuyo codigo comience por el de las cuentas contables proporcionadas
        public IList<int> BuscarSubcuentasDescendientes(IList<string> cuentasContables, int IdEmpresa)
        {
            IList<int> idSubcuentas = new List<int>();
            foreach (string descripcion in cuentasContables)
            {
                Expression<Func<CuentaContableEmpresa, bool>> UserByDescripcion = x => x.Empresa.Id == IdEmpresa &&
                    x.EsSubcuenta &&
                    x.Subcuenta != null &&
                    x.Subcuenta.StartsWith(descripcion);
                IList<int> listaSubcuentas = RepositoryFactory.GetAll<CuentaContableEmpresa>().Where(UserByDescripcion).Select(c=>c.Id).ToList();
                
                foreach(int id in listaSubcuentas)
                    idSubcuentas.Add(id);
            }
            return idSubcuentas;
        }

        /// <summary>
        /// Returns true at the first prefix that cadena starts with, and false for an empty list.
        /// </summary>
        private bool StringStartsWith(string cadena, IList<string> comienzos)
        {
            foreach (string comienzo in comienzos)
                if (cadena.StartsWith(comienzo))
                    return true;

            return false;
        }



	}
}
