/*
 * Computes bases and quota amounts for SILTRA reply files from stored payroll data, and serves the
 * screens that read and send those files with lookups and helpers. GetBasesCuotasDCLRLC and
 * GetImporteCalculado both begin with GetSueldos, which builds the payroll, arrears, settlement
 * and liquidation sets that fit the file's liquidation type, CCC and month; those sets are then
 * handed to calculator objects. GetBasesCuotasDCLRLC writes each rounded result into the matching
 * line of the file and then fills the subtotal and total lines from lines already written, so its
 * blocks must run in the order shown. The remaining members look up companies by CCC and workers
 * by NAF, produce request XML and start the SILTRA jar.
 */
#region usings

using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    /// <summary>
    /// Holds no state of its own beyond the repository factory and type adapter passed to the
    /// constructor, so every method works only from its arguments and the repositories.
    /// </summary>
    public class FicheroSiltraService : IFicheroSiltraService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region properties

        /// <summary>
        /// Factoría del repositorio.
        /// </summary>
        protected IRepositoryFactory repositoryFactory { get; set; }

        /// <summary>
        /// Adaptador de tipos.
        /// </summary>
        protected ITypeAdapter typeAdapter { get; set; }

        /// <summary>
        /// Each read of this property asks the container again rather than caching a reference, so
        /// the instance returned depends on how the container registers the interface.
        /// </summary>
        protected IAuthorizationManager AuthorizationManager
        {
            get
            {
                return ContainerBootstrapper.Resolve<IAuthorizationManager>();
            }
        }

        #endregion properties

        #region constructors

        /// <summary>
        /// Both dependencies are stored as given; every repository query in this class goes through
        /// repositoryFactory.
        /// </summary>
        public FicheroSiltraService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
        {
            this.repositoryFactory = repositoryFactory;
            this.typeAdapter = typeAdapter;
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Obtiene los autorizados al sistema red. 
        /// </summary>
        /// <returns></returns>
        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            // Reads every authorised record and projects it to DTOs, with no filter, so the list
            // grows with the table.
            return repositoryFactory.GetAll<AutorizadoSistemaRed>().ProjectedAsCollection<AutorizadoSistemaRed, AutorizadoSistemaRedDto>();
        }

        /// <summary>
        /// Genera el contenido del fichero; el helper de la pantalla lo escribe en la carpeta del autorizado a sistema red.
        /// </summary>
        /// <param name="fichero"></param>
        /// <param name="referenciaExterna">the request's external reference, which the replies carry back</param>
        public string Guardar<TFile>(TFile fichero, string referenciaExterna)
            where TFile : FicheroSolicitud
        {
            // The reference is assigned before GenerarXML runs so that the XML produced by the
            // request already holds it.
            fichero.ReferenciaExterna = referenciaExterna;
            // The request builds its own XML; the helper of the screen writes it to disk.
            return fichero.GenerarXML();
        }

        /// <summary>
        /// Narrows salaries through a specification by authorised id, date range and liquidation
        /// type; the result is a query that is not run until it is enumerated.
        /// </summary>
        protected IQueryable<Sueldo> ObtenerSueldos(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return repositoryFactory.GetAllMatching<Sueldo>(NominaSpecification.GetSueldosInPeriodoByLiquidacion(
                autorizadoSistemaRedId,
                fechaInicio,
                fechaFin,
                liquidacion
                ));
        }

        /// <summary>
        /// Ejecuta la aplicación SILTRA.
        /// </summary>
        /// <param name="autorizadoSistemaRedId"></param>
        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            // When no authorised record has this id the method returns without doing anything and
            // without an error.
            var autorizado = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);

            if (autorizado != null)
            {
                string directorio = autorizado.DirectorioInstalacionSiltra;
                // The jar is expected directly inside the configured installation folder under
                // that exact file name.
                string path = Path.Combine(directorio, "SILTRA.jar");

                if (File.Exists(path))
                {
                    // The path is wrapped in double quotes so that a folder with spaces reaches
                    // java as a single argument.
                    string comillas = '"'.ToString();
                    // Runs java from the installation folder with no console window and without
                    // the shell; UseShellExecute false is what lets the plain executable name be
                    // resolved and the working directory apply.
                    Process process = new Process()
                    {
                        StartInfo = {
                                     WorkingDirectory = directorio,
                                     FileName = "java",
                                     Arguments = "-jar " + comillas + path + comillas,
                                     CreateNoWindow = true,
                                     UseShellExecute = false,

                                     }
                    };

                    // Start returns once the process is launched; the method does not wait for
                    // SILTRA to finish or read its exit code.
                    process.Start();
                }
                else
                {
                    // A missing jar is reported with the full path it looked for as the exception
                    // message.
                    throw new FileNotFoundException(path);
                }
            }
        }

        /// <summary>
        /// Null or empty CCC, no matching company, or a company record without Empresa all give
        /// null; otherwise the text is code and name joined by " - ", so code 0042 and name Alfa
        /// give "0042 - Alfa".
        /// </summary>
        public string ObtenerNombreEmpresaPorCcc(string ccc)
        {
            if (!string.IsNullOrEmpty(ccc))
            {
                EmpresaLaboral emplab = ObtenerEmpresaPorCcc(ccc);

                if (emplab != null && emplab.Empresa != null)
                    return emplab.Empresa.Codigo + " - " + emplab.Empresa.NombreEmpresa;
            }

            return null;
        }

        /// <summary>
        /// Pulls every company record for the CCC, with the extra navigation paths passed to the
        /// query, into memory and filters it there.
        /// </summary>
        public EmpresaLaboral ObtenerEmpresaPorCcc(string ccc)
        {
            var empresas = repositoryFactory.GetAllMatching<EmpresaLaboral>(EmpresaLaboralSpecification.GetEmpresaByCcc(ccc), x => x.Empresa, x => x.Empresa.ParametrizacionAsesorDesk).ToList();
            // A record qualifies if its main centre or any of its centres does not have
            // NoIncluirProyectoCreta set, and it has no FechaBaja or one on or before the end of
            // the current month; among those the highest Id wins, so Ids 7 and 12 both qualifying
            // give 12, and none gives null.
            var empresaCcc = empresas
                    .Where(x =>
                        (!x.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta
                        || x.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)
                        && (!x.FechaBaja.HasValue || x.FechaBaja.Value <= DateTime.Now.EndOfMonth()))
                    .OrderByDescending(x => x.Id).FirstOrDefault();

            return empresaCcc;
        }

        /// <summary>
        /// Uses the same selection rule as ObtenerEmpresaPorCcc, written inline and without the
        /// extra navigation paths, but returns only the company code; empty CCC or no match gives
        /// null.
        /// </summary>
        public string GetCodigoEmpresaPorCcc(string ccc)
        {
            if (!string.IsNullOrEmpty(ccc))
            {
                EmpresaLaboral emplab = repositoryFactory.GetAllMatching<EmpresaLaboral>(
                                EmpresaLaboralSpecification.GetEmpresaByCcc(ccc)).ToList().Where(x =>
                                    (!x.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta
                                     || x.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)
                                     && (!x.FechaBaja.HasValue || x.FechaBaja.Value <= DateTime.Now.EndOfMonth())).OrderByDescending(x => x.Id).FirstOrDefault();

                if (emplab != null && emplab.Empresa != null)
                    return emplab.Empresa.Codigo;
            }

            return null;
        }

        /// <summary>
        /// Always assigns both outputs: the worker with the highest Id among those with this NAF
        /// gives its Id and "code - full name", while no match gives Id 0 and a null name.
        /// </summary>
        protected void ObtenerTrabajadorPorNaf(string naf, out int id, out string nombre)
        {
            var trabajadores = repositoryFactory.GetAllMatching<Trabajador>(TrabajadorSpecification.GetTrabajadoresByNaf(naf));
            Trabajador trabajador = trabajadores.OrderByDescending(x => x.Id).FirstOrDefault();

            if (trabajador != null)
            {
                id = trabajador.Id;
                nombre = trabajador.CodigoTrabajador
                    + " - " + trabajador.NombreCompleto;
            }
            else
            {
                id = 0;
                nombre = null;
            }
        }

        /// <summary>
        /// Fills BaseAplicacion and ImporteCuotaAplicacion on the lines of the selected file and
        /// sets ImporteCalculado; lines are found by exact description text, so a description with
        /// a different spelling or accent is simply not filled.
        /// </summary>
        public void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero)
        {
            #region seleccionamos los importes

            string razonSocial = selectedFichero.RazonSocialEmpresa;
            string ccc = selectedFichero.CCC;
            // Reset first so that, when the file has no LIQUIDO DE TOTALES line, ImporteCalculado
            // ends as 0 instead of keeping a value from an earlier call.
            selectedFichero.ImporteCalculado = 0m;

            decimal importeCuota = 0m;
            decimal importeBase = 0m;
            var fechaPeriodo = selectedFichero.PeriodoDesde;
            // The calculation window is the whole calendar month of PeriodoDesde, from its first
            // to its last day.
            var fechaIni = fechaPeriodo.StartOfMonth();
            var fechaFin = fechaPeriodo.EndOfMonth();
            var fechaControl = selectedFichero.FechaControlLiquidacion;

            IQueryable<Nomina> nominas;
            IQueryable<Atraso> atrasos;
            IQueryable<ReciboFiniquito> finiquitos;
            IQueryable<Nomina> nominasDeFiniquitos;
            IQueryable<Liquidacion> liquidaciones;

            // Each set comes back null unless the file's liquidation type calls for it, and the
            // calculators below all receive these same, possibly null, sets.
            GetSueldos(selectedFichero, fechaIni, fechaFin, fechaControl, out nominas, out atrasos, out finiquitos, out nominasDeFiniquitos, out liquidaciones);

            ImporteDesglosadoCalculator c;
            InfoLineaDCLDto dcl;

            #region 0430	DESEMPLEO COTIZACIÓN EMPRESARIAL

            // Only the first line with this description is used; when the file has none, the block
            // is skipped and nothing is added.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DESEMPLEO COTIZACIÓN EMPRESARIAL")).FirstOrDefault();

            if (dcl != null)
            {
                // This block must run before DESEMPLEO, which subtracts the quota stored here from
                // its own figure.
                c = new DesempleoCotizEmpresaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion 0430	DESEMPLEO COTIZACIÓN EMPRESARIAL

            #region 0431	DESEMPLEO

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DESEMPLEO")).FirstOrDefault();

            if (dcl != null)
            {
                c = new DesempleoCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                // The DESEMPLEO line keeps only what is left after the employer part: a calculated
                // 500 with 120 stored on the employer line gives 380, so the two lines together
                // still show 500.
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear() - (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DESEMPLEO COTIZACIÓN EMPRESARIAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0);
            }

            #endregion 0431	DESEMPLEO	

            #region 0113	FOGASA COTIZACIÓN EMPRESARIAL

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FOGASA COTIZACIÓN EMPRESARIAL")).FirstOrDefault();

            if (dcl != null)
            {
                c = new FogasaCotizEmpresaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion 0113	FOGASA COTIZACIÓN EMPRESARIAL

            #region COTIZACIÓN ESPECIAL SOLIDARIDAD

            // For this and the other blocks that may add a line, the quota is computed before the
            // lookup because a positive quota alone is enough to create the line.
            c = new CotizacionEspecialSolidaridadCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COTIZACION ESPECIAL SOLIDARIDAD")).FirstOrDefault();

            int index;

            // With no line and a quota of zero or less the block does nothing; otherwise a missing
            // line is created and placed just before LIQUIDO CONTINGENCIAS COMUNES.
            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("COTIZACION ESPECIAL SOLIDARIDAD");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    // Every line added before the same subtotal goes at that subtotal's current
                    // index, so later additions land after earlier ones and right before the
                    // subtotal.
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion COTIZACIÓN ESPECIAL SOLIDARIDAD

            #region FOGASA

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FOGASA")).FirstOrDefault();

            if (dcl != null)
            {
                c = new FogasaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                // Relies on the solidarity block having already run: with a FOGASA base of 3000
                // and a stored solidarity base of 500, the FOGASA base written is 2500.
                var solidaridad = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COTIZACION ESPECIAL SOLIDARIDAD")).FirstOrDefault();
                if (solidaridad != null)
                    importeBase = importeBase - solidaridad.BaseAplicacion;

                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion FOGASA

            #region 0447	FORMACIÓN PROFESIONAL COTIZ.EMPRESA.

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FORMACIÓN PROFESIONAL COTIZ. EMPRESA.")).FirstOrDefault();

            if (dcl != null)
            {
                c = new FormacionProfesionalCotizEmpresaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion 0447	FORMACIÓN PROFESIONAL COTIZ.EMPRESA

            #region 0448	FORMACIÓN PROFESIONAL

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FORMACIÓN PROFESIONAL")).FirstOrDefault();

            if (dcl != null)
            {
                c = new FormacionProfesionalCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                // Same remainder rule as DESEMPLEO: the employer training quota already stored is
                // subtracted, so both lines sum to the full calculated quota.
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear() - (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FORMACIÓN PROFESIONAL COTIZ. EMPRESA.")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0);
            }

            #endregion 0448	FORMACIÓN PROFESIONAL

            #region O.I.CUOTA O.T.COTIZ.

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COT.EMPR. - CUOTA DE OTRAS COTIZACIONES")).FirstOrDefault();

            if (dcl != null)
            {
                // This calculator also receives the file's TipoDCLRLC, so its result can change
                // with the file type.
                c = new CotEmprCuotaOtrasCotizacionesCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion O.I.CUOTA O.T.COTIZ.

            #region REDUCCIONES A CARGO DE LA TGSS

            c = new ReduccionesACargoTGSSCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES A CARGO DE LA TGSS")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("REDUCCIONES A CARGO DE LA TGSS");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion REDUCCIONES A CARGO DE LA TGSS

            #region CONTINGENCIAS COMUNES

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("CONTINGENCIAS COMUNES")).FirstOrDefault();

            if (dcl != null)
            {
                // Besides the common sets, this calculator needs the settlement payrolls, the
                // liquidations and the month bounds, which are set on it before either Calcular
                // call.
                c = new ContingenciasComunesCalculator(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, liquidaciones, selectedFichero.TipoDCLRLC);
                c.FechaInicio = fechaIni;
                c.FechaFin = fechaFin;

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion CONTINGENCIAS COMUNES

            #region HORAS EXTRAS FUERZA MAYOR

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("HORAS EXTRAS FUERZA MAYOR")).FirstOrDefault();

            if (dcl != null)
            {
                c = new HorasExtrasFuerzaMayorCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion HORAS EXTRAS FUERZA MAYOR

            #region OTRAS HORAS EXTRAS

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("OTRAS HORAS EXTRAS")).FirstOrDefault();

            if (dcl != null)
            {
                c = new OtrasHorasExtrasCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion OTRAS HORAS EXTRAS

            #region APORTACION SERVICIOS COMUNES

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("APORTACION SERVICIOS COMUNES")).FirstOrDefault();

            if (dcl != null)
            {
                c = new AportacionServiciosComunesCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion APORTACION SERVICIOS COMUNES

            #region CONTING.COM.COTIZ.EMPRESARIAL

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("CONTING.COM.COTIZ.EMPRESARIAL")).FirstOrDefault();

            if (dcl != null)
            {
                c = new ContingenciasComunesCotizacionEmpresarialCalculator(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, selectedFichero.TipoDCLRLC);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion CONTING.COM.COTIZ.EMPRESARIAL

            #region ASISTENCIA SANITARIA CONCERTADA

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("ASISTENCIA SANITARIA CONCERTADA")).FirstOrDefault();

            if (dcl != null)
            {
                c = new AsistenciaSanitariaConcertadaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion ASISTENCIA SANITARIA CONCERTADA

            #region O.I.COTIZACION ADICIONAL EX-MUNPAL

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("O.I.COTIZACION ADICIONAL EX-MUNPAL")).FirstOrDefault();

            if (dcl != null)
            {
                c = new OICotizacionAdicionalExMunPalCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion O.I.COTIZACION ADICIONAL EX-MUNPAL

            #region INCREMENTO COTI.CONTRATO TEMP.MENOR 6-7D

            c = new IncrementoCotizacionContratoTempMenor7DiasCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            // An existing line matches either spelling of the description; a line created here
            // always takes the 6-7D text.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("INCREMENTO COTI.CONTRATO TEMP.MENOR 7 DI") || l.Descripcion.Equals("INCREMENTO COTI.CONTRATO TEMP.MENOR 6-7D")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                importeBase = c.CalcularBase();
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("INCREMENTO COTI.CONTRATO TEMP.MENOR 6-7D");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion INCREMENTO COTI.CONTRATO TEMP.MENOR 6-7D

            #region DEDUCCION CONTINGENCIAS EXCLUIDAS

            c = new DeduccionContingenciasExcluidasCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DEDUCCION CONTINGENCIAS EXCLUIDAS")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("DEDUCCION CONTINGENCIAS EXCLUIDAS");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion DEDUCCION CONTINGENCIAS EXCLUIDAS

            #region DEDUCCION COLABORACION VOLUNTARIA

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DEDUCCION COLABORACION VOLUNTARIA")).FirstOrDefault();

            if (dcl != null)
            {
                c = new DeduccionColaboracionVoluntariaCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion DEDUCCION COLABORACION VOLUNTARIA

            #region COMPENSACION IT ENFERMEDAD COMUN

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COMPENSACION IT ENFERMEDAD COMUN")).FirstOrDefault();

            if (dcl != null)
            {
                c = new CompensacionItEnfermedadComunCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion COMPENSACION IT ENFERMEDAD COMUN

            #region REDUCCION REGISTRO CANARIO

            c = new ReduccionRegistroCanarioCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCION REGISTRO CANARIO")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("REDUCCION REGISTRO CANARIO");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }
                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion REDUCCION REGISTRO CANARIO

            #region REDUCCIONES SEA A CARGO TGSS

            c = new ReduccionesSeaACargoTGSSCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES SEA A CARGO TGSS")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("REDUCCIONES SEA A CARGO TGSS");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion REDUCCIONES SEA A CARGO TGSS

            #region COTIZACION ADICIONAL COEF.RED.EDAD JUBIL

            // Here the lookup comes before the calculation, which changes nothing because the
            // insert test uses both results only afterwards.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COTIZACION ADICIONAL COEF.RED.EDAD JUBIL")).FirstOrDefault();

            c = new CotizacionAdicionalCoefRedEdadJubilacionCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("COTIZACION ADICIONAL COEF.RED.EDAD JUBIL");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO CONTINGENCIAS COMUNES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion COTIZACION ADICIONAL COEF.RED.EDAD JUBIL

            #region LIQUIDO CONTINGENCIAS COMUNES

            // Must run after all the blocks above, because it reads the quotas they just stored;
            // its base is set to 0 as it is only a subtotal.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO CONTINGENCIAS COMUNES")).FirstOrDefault();

            if (dcl != null)
            {
                dcl.BaseAplicacion = 0m;
                // Adds the contribution lines and subtracts the deduction and reduction lines,
                // each missing line counting as 0: CONTINGENCIAS COMUNES 1000 plus OTRAS HORAS
                // EXTRAS 50 minus DEDUCCION CONTINGENCIAS EXCLUIDAS 30 gives 1020.
                dcl.ImporteCuotaAplicacion =
                ((selectedFichero.Lineas.Where(l => l.Descripcion.Equals("CONTINGENCIAS COMUNES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("HORAS EXTRAS FUERZA MAYOR")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("OTRAS HORAS EXTRAS")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("APORTACION SERVICIOS COMUNES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("CONTING.COM.COTIZ.EMPRESARIAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("ASISTENCIA SANITARIA CONCERTADA")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("O.I.COTIZACION ADICIONAL EX-MUNPAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("INCREMENTO COTI.CONTRATO TEMP.MENOR 7 DI") || l.Descripcion.Equals("INCREMENTO COTI.CONTRATO TEMP.MENOR 6-7D")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COTIZACION ADICIONAL COEF.RED.EDAD JUBIL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COTIZACION ESPECIAL SOLIDARIDAD")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0)
                )
                -
                (
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DEDUCCION CONTINGENCIAS EXCLUIDAS")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DEDUCCION COLABORACION VOLUNTARIA")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COMPENSACION IT ENFERMEDAD COMUN")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES A CARGO DE LA TGSS")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCION REGISTRO CANARIO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES SEA A CARGO TGSS")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0)
                )
                ;
            }

            #endregion LIQUIDO CONTINGENCIAS COMUNES

            #region IT DE ACCIDENTES DE TRABAJO

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("IT DE ACCIDENTES DE TRABAJO")).FirstOrDefault();

            if (dcl != null)
            {
                // Takes the liquidations and the month bounds like CONTINGENCIAS COMUNES, but not
                // the settlement payrolls.
                c = new ITDeAccidentesDeTrabajoCalculator(repositoryFactory, nominas, atrasos, finiquitos, liquidaciones, selectedFichero.TipoDCLRLC);
                c.FechaInicio = fechaIni;
                c.FechaFin = fechaFin;
                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion IT DE ACCIDENTES DE TRABAJO

            #region IMS DE ACCIDENTES DE TRABAJO

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("IMS DE ACCIDENTES DE TRABAJO")).FirstOrDefault();

            if (dcl != null)
            {
                c = new IMSDeAccidentesDeTrabajoCalculator(repositoryFactory, nominas, atrasos, finiquitos, liquidaciones, selectedFichero.TipoDCLRLC);
                c.FechaInicio = fechaIni;
                c.FechaFin = fechaFin;

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion IMS DE ACCIDENTES DE TRABAJO

            #region COMP.IT POR ACCIDENTE DE TRABAJO

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COMP.IT POR ACCIDENTE DE TRABAJO")).FirstOrDefault();

            if (dcl != null)
            {
                c = new CompensacionItAccidenteTrabajoCalculator(repositoryFactory, nominas, atrasos, finiquitos);

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion COMP.IT POR ACCIDENTE DE TRABAJO

            #region LIQUIDO DE ACCIDENTES DE TRABAJO

            // IT plus IMS minus the IT compensation, missing lines as 0: 300 plus 200 minus 50
            // gives 450.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE ACCIDENTES DE TRABAJO")).FirstOrDefault();

            if (dcl != null)
            {
                dcl.BaseAplicacion = 0m;
                dcl.ImporteCuotaAplicacion =
                    ((selectedFichero.Lineas.Where(l => l.Descripcion.Equals("IT DE ACCIDENTES DE TRABAJO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                    (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("IMS DE ACCIDENTES DE TRABAJO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0))
                    -
                    (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COMP.IT POR ACCIDENTE DE TRABAJO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0);
            }

            #endregion LIQUIDO DE ACCIDENTES DE TRABAJO

            #region OTRAS COTIZACIONES

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("OTRAS COTIZACIONES")).FirstOrDefault();

            if (dcl != null)
            {
                c = new OtrasCotizacionesCalculator(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, liquidaciones, selectedFichero.TipoDCLRLC);
                c.FechaInicio = fechaIni;
                c.FechaFin = fechaFin;

                importeBase = c.CalcularBase();
                importeCuota = c.CalcularImporte();

                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion OTRAS COTIZACIONES

            #region BONIF.Y SUBVENC.CON CARGO AL INEM

            c = new BonificacionesYSubvencionesINEMCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIF.Y SUBVENC.CON CARGO AL INEM")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("BONIF.Y SUBVENC.CON CARGO AL INEM");
                    // The bonus and reduction lines in this group are placed before LIQUIDO DE
                    // OTRAS COTIZACIONES instead of the common-contingencies subtotal.
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion BONIF.Y SUBVENC.CON CARGO AL INEM

            #region BONIFICACION FORMACION CONTINUA

            // Unlike the other calculators, this one also receives the file's CCC.
            c = new BonificacionFormacionContinuaCalculator(repositoryFactory, nominas, atrasos, finiquitos, ccc, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFICACION FORMACION CONTINUA")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("BONIFICACION FORMACION CONTINUA");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }
                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion BONIFICACION FORMACION CONTINUA

            #region BONIFIC. INVESTIG. DESARR. INNOVA. TECN.

            c = new BonificacionInvestigacionDesarrolloInnovacionTecnologiaCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFIC. INVESTIG. DESARR. INNOVA. TECN.")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("BONIFIC. INVESTIG. DESARR. INNOVA. TECN.");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }
                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion BONIFIC. INVESTIG. DESARR. INNOVA. TECN.

            #region BONIFICACIÓN GARANTÍA JUVENIL

            c = new BonificacionGarantiaJuvenilCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFICACIÓN GARANTÍA JUVENIL")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("BONIFICACIÓN GARANTÍA JUVENIL");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion BONIFICACIÓN GARANTÍA JUVENIL

            #region BONIF.GARANTÍA JUVENIL-EXCEDENTE TRABAJ.

            c = new BonificacionGarantiaJuvenilExcedenteTrabajoCalculator(repositoryFactory, nominas, atrasos, finiquitos);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIF.GARANTÍA JUVENIL-EXCEDENTE TRABAJ")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("BONIF.GARANTÍA JUVENIL-EXCEDENTE TRABAJ");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion BONIF.GARANTÍA JUVENIL-EXCEDENTE TRABAJ.

            #region REDUCCIONES SEA EN IT A CARGO DEL SPEE

            c = new ReduccionesSeaItCargoSEPECalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC);
            importeCuota = c.CalcularImporte();

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES SEA EN IT A CARGO DEL SPEE")).FirstOrDefault();

            if (dcl != null || importeCuota > 0)
            {
                if (dcl == null)
                {
                    dcl = new InfoLineaDCLDto("REDUCCIONES SEA EN IT A CARGO DEL SPEE");
                    index = GetIndexInfoLineaDCL(selectedFichero.Lineas, "LIQUIDO DE OTRAS COTIZACIONES");
                    selectedFichero.Lineas.Insert(index, dcl);
                }

                importeBase = c.CalcularBase();
                dcl.BaseAplicacion = importeBase.Redondear();
                dcl.ImporteCuotaAplicacion = importeCuota.Redondear();
            }

            #endregion REDUCCIONES SEA EN IT A CARGO DEL SPEE

            #region LIQUIDO DE OTRAS COTIZACIONES

            // Only the quota is set here; the line's BaseAplicacion keeps whatever value it
            // already had.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE OTRAS COTIZACIONES")).FirstOrDefault();

            if (dcl != null)
                dcl.ImporteCuotaAplicacion =
                (
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("COT.EMPR. - CUOTA DE OTRAS COTIZACIONES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("OTRAS COTIZACIONES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DESEMPLEO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FOGASA")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FORMACIÓN PROFESIONAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FORMACIÓN PROFESIONAL COTIZ. EMPRESA.")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("FOGASA COTIZACIÓN EMPRESARIAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("DESEMPLEO COTIZACIÓN EMPRESARIAL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0)
                ) - (
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIF.Y SUBVENC.CON CARGO AL INEM")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFICACION FORMACION CONTINUA")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFIC. INVESTIG. DESARR. INNOVA. TECN.")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIFICACIÓN GARANTÍA JUVENIL")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("BONIF.GARANTÍA JUVENIL-EXCEDENTE TRABAJ")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0) +
                (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("REDUCCIONES SEA EN IT A CARGO DEL SPEE")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0)
                );

            #endregion LIQUIDO DE OTRAS COTIZACIONES

            #region LIQUIDO DE TOTALES

            // The file total is the sum of the three subtotals, each missing one counting as 0,
            // and it is written both to the file and to this line.
            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE TOTALES")).FirstOrDefault();

            if (dcl != null)
            {
                selectedFichero.ImporteCalculado =
                    (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO CONTINGENCIAS COMUNES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0m) +
                    (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE ACCIDENTES DE TRABAJO")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0m) +
                    (selectedFichero.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE OTRAS COTIZACIONES")).FirstOrDefault()?.ImporteCuotaAplicacion ?? 0m);
                dcl.ImporteCuotaAplicacion = selectedFichero.ImporteCalculado.Value;
            }

            #endregion LIQUIDO DE TOTALES

            #region RECARGO

            // Keeps the totals line found above so the surcharge can be added onto it.
            var totales = dcl;

            dcl = selectedFichero.Lineas.Where(l => l.Descripcion.Equals("RECARGO (20,00%)")).FirstOrDefault();

            if (dcl != null)
            {
                dcl.BaseAplicacion = 0m;
                var calculador = new CalculoImportesCostesNominaHelper();
                // The surcharge is the total times the summed surcharge rates of liquidations and
                // arrears, each null set counting as 0: a total of 1000 with a rate of 0.20 gives
                // 200.
                dcl.ImporteCuotaAplicacion = (totales.ImporteCuotaAplicacion * (((liquidaciones != null) ? calculador.GetPorcentajeRecargo(liquidaciones.ToList(), repositoryFactory) : 0m) + ((atrasos != null) ? calculador.GetPorcentajeRecargo(atrasos.ToList(), repositoryFactory) : 0m))).Redondear();
                // The surcharge is folded into the totals line and into ImporteCalculado, so with
                // the numbers above both end at 1200.
                totales.ImporteCuotaAplicacion += dcl.ImporteCuotaAplicacion;
                selectedFichero.ImporteCalculado = totales.ImporteCuotaAplicacion;
            }

            #endregion RECARGO

            #endregion seleccionamos los importes
        }

        /// <summary>
        /// Obtiene el importe calculado para un fichero determinado
        /// </summary>
        /// <param name="selectedFichero"></param>
        public void GetImporteCalculado(FicheroRespuestaSiltraListDto selectedFichero)
        {
            #region seleccionamos los importes TC1

            // Uses the same month window and the same sets as GetBasesCuotasDCLRLC, so both
            // methods see the same payroll data for a file.
            var fechaPeriodo = selectedFichero.PeriodoDesde;
            var fechaIni = fechaPeriodo.StartOfMonth();
            var fechaFin = fechaPeriodo.EndOfMonth();
            var fechaControl = selectedFichero.FechaControlLiquidacion;

            IQueryable<Nomina> nominas;
            IQueryable<Atraso> atrasos;
            IQueryable<ReciboFiniquito> finiquitos;
            IQueryable<Nomina> nominasDeFiniquitos;
            IQueryable<Liquidacion> liquidaciones;

            GetSueldos(selectedFichero, fechaIni, fechaFin, fechaControl, out nominas, out atrasos, out finiquitos, out nominasDeFiniquitos, out liquidaciones);

            var calculador = new CalculoImportesCostesNominaHelper();
            // Payroll and settlement costs are added as they are, while arrears and liquidations
            // are raised by their surcharge rate and rounded: arrears costing 1000 at 0.20 add
            // 1200.
            selectedFichero.ImporteCalculadoTC1 = ((nominas != null) ? calculador.GetCosteTC1Total(nominas.ToList(), repositoryFactory) : 0m) //Nomina
                    + ((atrasos != null) ? DecimalExtensions.Redondear(calculador.GetCosteTC1Total(atrasos.ToList(), repositoryFactory) * (1 + calculador.GetPorcentajeRecargo(atrasos.ToList(), repositoryFactory))) : 0m) //Atraso
                    + ((finiquitos != null) ? calculador.GetCosteTC1Total(finiquitos.ToList(), repositoryFactory) : 0m) //Finiquito
                    + ((liquidaciones != null) ? DecimalExtensions.Redondear(calculador.GetCosteTC1Total(liquidaciones.ToList(), repositoryFactory) * (1 + calculador.GetPorcentajeRecargo(liquidaciones.ToList(), repositoryFactory))) : 0m); //Liquidacion

            // Without a TipoDCLRLC the plain cost sum above is the final figure.
            if (selectedFichero.TipoDCLRLC.HasValue)
            {
                // Adds the GetExoneracionERE amounts of payrolls and arrears only; settlements and
                // liquidations are not part of this figure.
                decimal totalTC1 = ((nominas != null) ? calculador.GetExoneracionERE(nominas.ToList(), repositoryFactory, true).Sum() : 0m) +
                    ((atrasos != null) ? calculador.GetExoneracionERE(atrasos.ToList(), repositoryFactory, true).Sum() : 0m);

                decimal TC1Bonificaciones = new BonificacionesYSubvencionesINEMCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC).CalcularImporte();

                decimal TC1Reducciones = new ReduccionesACargoTGSSCalculator(repositoryFactory, nominas, atrasos, finiquitos, selectedFichero.TipoDCLRLC).CalcularImporte();

                decimal TC2Bonificaciones = new BonificacionesYSubvencionesINEMCalculator(repositoryFactory, nominas, atrasos, finiquitos, TipoDCLRLCEnum.TC2).CalcularImporte();

                decimal TC2Reducciones = new ReduccionesACargoTGSSCalculator(repositoryFactory, nominas, atrasos, finiquitos, TipoDCLRLCEnum.TC2).CalcularImporte();

                // For TC2 the cost sum is replaced by exonerations minus bonuses and reductions;
                // for TC1 the TC2 bonuses and reductions are added and exonerations subtracted, so
                // a cost of 5000 with 200, 100 and 50 becomes 5250.
                if (selectedFichero.TipoDCLRLC.Value == TipoDCLRLCEnum.TC2)
                    selectedFichero.ImporteCalculadoTC1 = totalTC1 - TC1Bonificaciones - TC1Reducciones;
                else if (selectedFichero.TipoDCLRLC.Value == TipoDCLRLCEnum.TC1)
                    selectedFichero.ImporteCalculadoTC1 += (TC2Bonificaciones + TC2Reducciones - totalTC1);
            }

            #endregion seleccionamos los importes
        }

        /// <summary>
        /// obtiene los sueldos para ser utilizados en el cálculo de las cuotas
        /// </summary>
        /// <param name="selectedFichero"></param>
        /// <param name="fechaIni"></param>
        /// <param name="fechaFin"></param>
        /// <param name="fechaControl"></param>
        /// <param name="nominas"></param>
        /// <param name="atrasos"></param>
        /// <param name="finiquitos"></param>
        private void GetSueldos(
            FicheroRespuestaSiltraListDto selectedFichero,
            DateTime fechaIni, DateTime fechaFin,
            DateTime? fechaControl,
            out IQueryable<Nomina> nominas,
            out IQueryable<Atraso> atrasos,
            out IQueryable<ReciboFiniquito> finiquitos,
            out IQueryable<Nomina> nominasDeFiniquitos,
            out IQueryable<Liquidacion> liquidaciones)
        {
            // All outputs start as null so each one is assigned on every path; callers test for
            // null to know which sets apply.
            nominas = null;
            atrasos = null;
            finiquitos = null;
            nominasDeFiniquitos = null;
            liquidaciones = null;

            // Payrolls whose liquidation type has the enum's zero value, for the file's CCC, and
            // whose dates touch the month through one of the four overlap tests.
            if (selectedFichero.TipoLiqudacion == TipoLiquidacionEnum.L00)
            {
                // The four tests take a period that covers the first day, lies inside the month,
                // ends inside it, or spans it; a period from 10 February to 10 March checked
                // against February passes none of them.
                nominas = repositoryFactory.GetAll<Nomina>().Where(s =>
                       (s.NumeroAfiliacionSeguridadSocialEmpresa.Equals(selectedFichero.CCC)
                       && ((s.TipoLiquidacion.HasValue) && (s.TipoLiquidacion.Value == 0))
                       && (((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaIni))
                       || ((s.FechaInicio >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaFin >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaFin)))));
            }
            // Both this block and the later one for the same type run, so L13 fills payrolls,
            // settlements and settlement payrolls.
            if (selectedFichero.TipoLiqudacion == TipoLiquidacionEnum.L13)
            {
                nominas = repositoryFactory.GetAll<Nomina>().Where(s =>
                       (s.NumeroAfiliacionSeguridadSocialEmpresa.Equals(selectedFichero.CCC)
                       && ((s.TipoLiquidacion.HasValue) && (s.TipoLiquidacion.Value == TipoLiquidacionEnum.L13))
                       && (((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaIni))
                       || ((s.FechaInicio >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaFin >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaFin)))));
            }
            // Arrears need a control date; without one the arrears set stays null even for L03.
            if (selectedFichero.TipoLiqudacion == TipoLiquidacionEnum.L03 && fechaControl.HasValue)
            {
                // Arrears records are chosen by the year and month of the control date and by an
                // Ejercicio equal to the year of PeriodoDesde, then flattened to their individual
                // arrears.
                var datos = repositoryFactory.GetAll<DatosAtraso>()
                    .Where(s => s.FechaControl.Year == fechaControl.Value.Year &&
                        s.FechaControl.Month == fechaControl.Value.Month &&
                        s.Ejercicio == selectedFichero.PeriodoDesde.Year)
                    .SelectMany(x => x.Atrasos);

                atrasos = datos.Where(s =>
                        s.NumeroAfiliacionSeguridadSocialEmpresa.Equals(selectedFichero.CCC));

                // Bonus arrears are chosen by control month and year only, without the Ejercicio
                // check, and are loaded into memory before their CCC is compared through
                // CccFicheroBases.
                var atrasosBonus = repositoryFactory.GetAll<Bonus>()
                    .Where(s => s.FechaControl.Year == fechaControl.Value.Year
                    && s.FechaControl.Month == fechaControl.Value.Month)
                    .SelectMany(x => x.Atrasos).ToList();

                var atrasosBonusCcc = atrasosBonus.Where(x => x.CccFicheroBases() == selectedFichero.CCC).AsQueryable();

                var listaCalcular = atrasos.ToList();
                var listaNoCalcular = atrasosBonusCcc.ToList();

                // From here on the merged list is in memory, so the final filter runs over objects
                // and the result is only wrapped as a query.
                listaCalcular.AddRange(listaNoCalcular);

                // Unlike the other types, this window runs from the start of PeriodoDesde to the
                // end of PeriodoHasta and can cover several months.
                var fIni = selectedFichero.PeriodoDesde.StartOfMonth();
                var fFin = selectedFichero.PeriodoHasta.EndOfMonth();
                atrasos = listaCalcular.Where(s =>
                       (s.FechaInicio <= fIni && s.FechaFin >= fFin)
                       || (s.FechaInicio >= fIni && s.FechaFin <= fFin)
                       || (s.FechaFin >= fIni && s.FechaFin <= fFin)
                       || (s.FechaInicio <= fIni && s.FechaFin >= fFin)).AsQueryable();
            }
            if (selectedFichero.TipoLiqudacion == TipoLiquidacionEnum.L13)
            {
                finiquitos = repositoryFactory.GetAll<ReciboFiniquito>().Where(s =>
                       (s.NumeroAfiliacionSeguridadSocialEmpresa.Equals(selectedFichero.CCC)
                       && (((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaIni))
                       || ((s.FechaInicio >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaFin >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaFin)))));

                // Only payrolls that belong to a settlement receipt are kept, using the same CCC
                // and overlap tests as the settlements.
                nominasDeFiniquitos = repositoryFactory.GetAll<Nomina>().Where(s =>
                       (s.ReciboFiniquito != null
                       && s.NumeroAfiliacionSeguridadSocialEmpresa.Equals(selectedFichero.CCC)
                       && (((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaIni))
                       || ((s.FechaInicio >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaFin >= fechaIni) && (s.FechaFin <= fechaFin))
                       || ((s.FechaInicio <= fechaIni) && (s.FechaFin >= fechaFin)))));
            }
            if (selectedFichero.TipoLiqudacion == TipoLiquidacionEnum.L90)
            {
                // A liquidation is kept when any of its tramos touches the month; the fifth test
                // also keeps tramos that start inside the month and end after it.
                var horasExtras = repositoryFactory.GetAll<Liquidacion>()
                    .Where(s => s.Tramos.Any(x => (x.FechaInicio <= fechaIni && x.FechaFin >= fechaIni)
                       || (x.FechaInicio >= fechaIni && x.FechaFin <= fechaFin)
                    || (x.FechaFin >= fechaIni && x.FechaFin <= fechaFin)
                    || (x.FechaInicio <= fechaIni && x.FechaFin >= fechaFin)
                    || (x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin))).ToList()
                       .Where(s => s.CccFicheroBases() == selectedFichero.CCC)
                       .AsQueryable();
                liquidaciones = horasExtras;
            }
        }

        /// <summary>
        /// Devuelve el índice del InfoLineaDCL. Usaremos el índice para añadir un InfoLineaDCL en una posición concreta
        /// del ObservableCollection.
        /// </summary>
        private int GetIndexInfoLineaDCL(System.Collections.ObjectModel.ObservableCollection<InfoLineaDCLDto> lineasFichero, string descripcion)
        {
            // Finds the first line with the given description; with no match the index is 0, so an
            // inserted line goes to the top of the list.
            var returnValue = lineasFichero.Where(l => l.Descripcion.Equals(descripcion)).FirstOrDefault();

            // Inserting at the returned index puts the new line just before the found one: for
            // lines A, B, LIQUIDO and C the index is 2 and the new line lands between B and
            // LIQUIDO.
            return returnValue != null ? lineasFichero.IndexOf(returnValue) : 0;
        }

        /// <summary>
        /// Obtiene nombre del trabajador dependiendo del NAF.
        /// </summary>
        /// <param name="naf"></param>
        /// <returns></returns>
        public string GetNombreDePersonaPorNAF(string naf)
        {
            // The worker with the highest Id among those sharing the NAF is chosen, as in
            // ObtenerTrabajadorPorNaf.
            var trabajadores = repositoryFactory.GetAllMatching<Trabajador>(TrabajadorSpecification.GetTrabajadoresByNaf(naf));
            Trabajador trabajador = trabajadores.OrderByDescending(x => x.Id).FirstOrDefault();

            if (trabajador != null)
                return trabajador.NombreCompleto;

            // No match gives an empty string here, whereas ObtenerTrabajadorPorNaf gives a null
            // name.
            return string.Empty;
        }
        #endregion public methods
    }
}
