/*
 * Seeds a fixed set of LineaCodigosOpenBudget rows that pair an OpenBudget code with a company and
 * centre code. It does so only when the database holds at least one of four company records picked
 * by code and tax id. Update makes that check and calls CrearCodigosHR, which only adds the rows
 * to the context; Update then saves them. Nothing looks for rows already stored, so each run that
 * passes the check adds all eight rows again.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class TraduccionCodigosHRUpdater : IUpdater
    {
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 2, 20, 13, 0, 0); } }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Each of the four conditions needs both the code and the tax id to match, and codes 3
            // and 7 share one tax id. Any single match is enough, since only the count is used
            // below.
            IList<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa> empresas = context.Set<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>().Where(x => (x.Codigo == "3" && x.NifCif == "B80813959") || (x.Codigo == "5" && x.NifCif == "B87203048") || (x.Codigo == "6" && x.NifCif == "B75135947") || (x.Codigo == "7" && x.NifCif == "B80813959")).ToList();
            // ToList returns an empty list rather than null, so when no company matches the count
            // is zero and no row is added.
            if (empresas != null && empresas.Count > 0)
            {
                CrearCodigosHR(context);
            }
            // Runs in both branches; with no matches there is nothing from this method to save.
            context.SaveChanges();
        }

        /// <summary>
        /// Adds eight rows: four map code 100001 to company 1 centres 1, 3, 4 and 6, three map
        /// 100002 to centres 2, 5 and 7, and one maps 100003 to company 2 centre 0. All values are
        /// stored as strings.
        /// </summary>
        private void CrearCodigosHR<TContext>(TContext context) where TContext : DbContext
        {
            //Código de los Orígenes Traducción Códigos HR del centro 1.007.000000.00
            LineaCodigosOpenBudget lOfertasEmpleo = new LineaCodigosOpenBudget();
            lOfertasEmpleo.CodigoOpenBudget = "100001";
            lOfertasEmpleo.CodigoEmpresaiEvolution = "1";
            lOfertasEmpleo.CodigoCentroiEvolution = "1";
            context.Set<LineaCodigosOpenBudget>().Add(lOfertasEmpleo);

            LineaCodigosOpenBudget lIOLI = new LineaCodigosOpenBudget();
            lIOLI.CodigoOpenBudget = "100001";
            lIOLI.CodigoEmpresaiEvolution = "1";
            lIOLI.CodigoCentroiEvolution = "3";
            context.Set<LineaCodigosOpenBudget>().Add(lIOLI);

            LineaCodigosOpenBudget lIOPC = new LineaCodigosOpenBudget();
            lIOPC.CodigoOpenBudget = "100001";
            lIOPC.CodigoEmpresaiEvolution = "1";
            lIOPC.CodigoCentroiEvolution = "4";
            context.Set<LineaCodigosOpenBudget>().Add(lIOPC);

            LineaCodigosOpenBudget lBOLSG = new LineaCodigosOpenBudget();
            lBOLSG.CodigoOpenBudget = "100001";
            lBOLSG.CodigoEmpresaiEvolution = "1";
            lBOLSG.CodigoCentroiEvolution = "6";
            context.Set<LineaCodigosOpenBudget>().Add(lBOLSG);

            //Código de los Orígenes Traducción Códigos HR del centro 2.007.000000.00
            LineaCodigosOpenBudget lOfertasEmpleo2 = new LineaCodigosOpenBudget();
            lOfertasEmpleo2.CodigoOpenBudget = "100002";
            lOfertasEmpleo2.CodigoEmpresaiEvolution = "1";
            lOfertasEmpleo2.CodigoCentroiEvolution = "2";            
            context.Set<LineaCodigosOpenBudget>().Add(lOfertasEmpleo2);

            LineaCodigosOpenBudget lIOLSG = new LineaCodigosOpenBudget();
            lIOLSG.CodigoOpenBudget = "100002";
            lIOLSG.CodigoEmpresaiEvolution = "1";
            lIOLSG.CodigoCentroiEvolution = "5";
            context.Set<LineaCodigosOpenBudget>().Add(lIOLSG);

            LineaCodigosOpenBudget lBADAIG = new LineaCodigosOpenBudget();
            lBADAIG.CodigoOpenBudget = "100002";
            lBADAIG.CodigoEmpresaiEvolution = "1";
            lBADAIG.CodigoCentroiEvolution = "7";
            context.Set<LineaCodigosOpenBudget>().Add(lBADAIG);

            //Código de los Orígenes Traducción Códigos HR del centro 3.007.000000.00
            LineaCodigosOpenBudget lBACA = new LineaCodigosOpenBudget();
            lBACA.CodigoOpenBudget = "100003";
            lBACA.CodigoEmpresaiEvolution = "2";
            lBACA.CodigoCentroiEvolution = "0";
            context.Set<LineaCodigosOpenBudget>().Add(lBACA);
        }
    }
}
