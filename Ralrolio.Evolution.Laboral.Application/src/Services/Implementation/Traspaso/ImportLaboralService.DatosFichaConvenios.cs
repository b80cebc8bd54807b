/*
 * Maps one imported worker row, whose columns all arrive as strings, onto a Ficha's contract,
 * affiliation and IRPF data, and builds and stores master collective agreements. Most ficha
 * helpers read a single column, parse it with TryParse and write only when parsing succeeds, so
 * bad or empty text keeps earlier values; CoeficienteTiempoParcial instead resets its fields
 * first. Lookups go through the instance collections TiposCotizacionTrabajador, Contratos,
 * ConveniosSeguridadSocial and ConceptosGenerales, shared with the rest of the partial class. Call
 * order matters: CoeficienteTiempoParcial clears the part-time flag that SetContratoFicha may set,
 * and GrupoTarifa's fallback needs CategoriaConvenio already assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.Audit;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : IImportEmpresaLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The value is trimmed and upper-cased, so " g " matches "G". "G" and "J" each select one
        /// entry of TiposCotizacionTrabajador. Any other value, empty included, leaves the current
        /// contribution type untouched. If the list lacks the wanted entry, FirstOrDefault writes
        /// null.
        /// </summary>
        private void CotizacionAgrario(Ficha ficha, DataRow row)
        {
            string cotizacionAgrario = row.Field<string>("CotizacionAgrario").Safe().Trim().ToUpper();
            if (cotizacionAgrario ==  "G")
            {
                ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador = TiposCotizacionTrabajador.Where(x => x.Value == TipoCotizacionTrabajadorEnum.PrestacionesEconomicasDesempleoMeses).FirstOrDefault();
            }
            else if (cotizacionAgrario ==  "J")
            {
                ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador = TiposCotizacionTrabajador.Where(x => x.Value == TipoCotizacionTrabajadorEnum.PrestacionesEconomicasDesempleoJornadas).FirstOrDefault();
            }
        }

        /// <summary>
        /// Text that does not parse leaves both the percentage and the IRPF disability unchanged.
        /// Example: "70" gives 70 &gt;= 66, so SuperiorIgual65; "50" gives Superior33Inferior65;
        /// "33" is not &gt; 33, so SinDiscapacidad. Parsing uses the current culture's decimal
        /// separator.
        /// </summary>
        private static void MinusvaliaTrabajador(Ficha ficha, DataRow row)
        {
            string porcentajeMinusvaliaTrabajadorString = row.Field<string>("GradoMinusvalia");

            decimal porcentajeMinuvaliaTrabajador = 0;
            if (decimal.TryParse(porcentajeMinusvaliaTrabajadorString, out porcentajeMinuvaliaTrabajador))
            {
                ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador = porcentajeMinuvaliaTrabajador;

                if (porcentajeMinuvaliaTrabajador >= 66)
                    ficha.DatosIrpf.Discapacidad = DiscapacidadEnum.SuperiorIgual65;
                else if (porcentajeMinuvaliaTrabajador > 33)
                    ficha.DatosIrpf.Discapacidad = DiscapacidadEnum.Superior33Inferior65;
                else
                    ficha.DatosIrpf.Discapacidad = DiscapacidadEnum.SinDiscapacidad;
            }
        }

        /// <summary>
        /// A nonzero parsed group wins. "0" falls back to the category's GrupoTarifa, but only when
        /// CategoriaConvenio is set. Non-numeric or empty text changes nothing, not even through
        /// the fallback.
        /// </summary>
        private static void GrupoTarifa(Ficha ficha, DataRow row)
        {
            string grupoTarifaString = row.Field<string>("GrupoTarifa");

            int grupoTarifaInt = 0;
            if (int.TryParse(grupoTarifaString, out grupoTarifaInt))
            {

                if (grupoTarifaInt != 0)
                    ficha.DatosContrato.Tarifa = grupoTarifaInt;
                else if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                {
                    ficha.DatosContrato.Tarifa = ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa;
                }
            }
        }

        /// <summary>
        /// Unrecognised or empty codes count as general. "I" and "R" clear the general flag and set
        /// only their own flag. The other specific flag is never cleared here, so it keeps any
        /// earlier value.
        /// </summary>
        private void SituacionLaboral(Ficha ficha, DataRow row)
        {
            string situacionLaboralIrpfString = row.Field<string>("SituacionLaboralIRPF").Safe().Trim().ToUpper();

            if (situacionLaboralIrpfString == "G")
                ficha.DatosIrpf.SituacionLaboralGeneral = true;
            else if (situacionLaboralIrpfString == "I")
            {
                ficha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo = true;
                ficha.DatosIrpf.SituacionLaboralGeneral = false;
            }
            else if(situacionLaboralIrpfString == "R")
            {
                ficha.DatosIrpf.SituacionLaboralGeneral = false;
                ficha.DatosIrpf.SituacionLaboralEsporadicaPeonadasJornales = true;
            }
            else
                ficha.DatosIrpf.SituacionLaboralGeneral = true;
        }

        /// <summary>
        /// Both fields are reset before parsing, so each call overwrites any earlier part-time
        /// flag, including one set by SetContratoFicha.
        /// </summary>
        private static void CoeficienteTiempoParcial(Ficha ficha, DataRow row)
        {
            string coeficienteTParcialString = row.Field<string>("CoeficienteTParcial");

            decimal coeficienteTParcialDecimal = 0;
            ficha.DatosContrato.CoeficienteTiempoParcial = 0;
            ficha.DatosContrato.ContratoTiempoParcial = false;

            if (decimal.TryParse(coeficienteTParcialString, out coeficienteTParcialDecimal))
            {
                // Only values strictly between 0 and 1000 count as part-time. "500" stores 500 and
                // true; "0", "1000" or "abc" keep 0 and false.
                if ((coeficienteTParcialDecimal > 0) && (coeficienteTParcialDecimal < 1000))
                {
                    ficha.DatosContrato.CoeficienteTiempoParcial = coeficienteTParcialDecimal;
                    ficha.DatosContrato.ContratoTiempoParcial = true;
                }
            }
        }

        private static void SituacionFamiliar(Ficha ficha, DataRow row)
        {
            string situacionFamiliarIRPFString = row.Field<string>("SituacionFamiliarIRPF");
            if (!String.IsNullOrEmpty(situacionFamiliarIRPFString))
            {
                int situacionFamiliarIRPFInt = 0;
                // Only numbers that match a defined SituacionFamiliar member are assigned, so an
                // out-of-range number is ignored rather than cast into an undefined enum value.
                if (int.TryParse(situacionFamiliarIRPFString, out situacionFamiliarIRPFInt))
                {
                    if (Enum.IsDefined(typeof(SituacionFamiliar), situacionFamiliarIRPFInt) == true)
                        // Se comprueba que el valor está en el enumerado, si es así se le asigna al campo del IRPF
                        ficha.DatosIrpf.SituacionFamiliar = (SituacionFamiliar)situacionFamiliarIRPFInt;
                }
            }
        }

        private void SetContratoFicha(Ficha ficha, DataRow row)
        {
            string codigoContratoString = row.Field<string>("CodigoContrato");
            int codigoContratoInt = 0;
            // A missing or non-numeric code is treated as 0.
            if(!int.TryParse(codigoContratoString, out codigoContratoInt))
            {
                codigoContratoInt = 0;
            }

            Contrato contrato = Contratos.Where(x => x.Codigo == codigoContratoInt).FirstOrDefault();
            if (contrato == null)
                contrato = Contratos.Where(x => x.Codigo == 0).FirstOrDefault();

            ficha.DatosContrato.Contrato = contrato;

            // The flag is only raised here, never lowered, so a non-part-time contract keeps
            // whatever CoeficienteTiempoParcial decided.
            if ((contrato != null) && contrato.TiempoParcial)
                ficha.DatosContrato.ContratoTiempoParcial = true;
        }

        

        /// <summary>
        /// Creates and immediately saves one ConvenioMaestro per row, then returns them. A null
        /// table creates nothing and returns every stored ConvenioMaestro. An empty but non-null
        /// table returns an empty list.
        /// </summary>
        private IList<ConvenioMaestro> InsertConveniosMaestros(DataTable convenios)
        {

            IList<ConvenioMaestro> conveniosCreados = new List<ConvenioMaestro>();

            if (convenios != null)
            {
                foreach (DataRow row in convenios.Rows)
                {
                    // Looked up again for every row, always with the same code, and handed to the
                    // factory for each new agreement.
                    ConceptosPagasGarantias conceptosPagasGarantias = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));

                    ConvenioMaestro convenio = ConvenioFactory.CreateConvenioMaestro(conceptosPagasGarantias);

                    convenio.Codigo = row.Field<string>("Codigo");
                    convenio.Anyo = row.Field<string>("Anyo");
                    // A missing year defaults to the current year as text.
                    if (String.IsNullOrEmpty(convenio.Anyo))
                        convenio.Anyo = DateTime.Now.Year.ToString();
                    // Dates overwrite the factory's values only when the text converts to a date.
                    DateTime? fechaPublicacion = row.Field<string>("FechaPublicacion").ToDateTimeNullable();
                    if (fechaPublicacion.HasValue)
                        convenio.FechaPublicacion = fechaPublicacion.Value;
                    DateTime? fechaAplicacion = row.Field<string>("FechaAplicacion").ToDateTimeNullable();
                    if (fechaAplicacion.HasValue)
                        convenio.FechaAplicacion = fechaAplicacion.Value;
                    convenio.Descripcion = row.Field<string>("Nombre");
                    convenio.IsVigente = true;
                    // Links the Social Security agreement with the same code, or null when none
                    // matches.
                    convenio.ConvenioSeguridadSocial = ConveniosSeguridadSocial.Where(x => x.Codigo == row.Field<string>("Codigo")).FirstOrDefault();

                    int horasTrabajoAnyo = 0;
                    
                    // A non-numeric value and an explicit 0 both end at 1792. For example, ""
                    // gives 1792, "0" gives 1792 and "1800" gives 1800. Negative numbers are kept
                    // as they are.
                    if(int.TryParse(row.Field<string>("HorasTrabajoAnyo"), out horasTrabajoAnyo))
                        convenio.HorasTrabajoAnyo = horasTrabajoAnyo;
                    else
                        convenio.HorasTrabajoAnyo = 1792;
                    if (convenio.HorasTrabajoAnyo == 0)
                        convenio.HorasTrabajoAnyo = 1792;

                    int diasTrabajoAnyo = 0;

                    // Same rule for days with 224: "" or "0" become 224, while other parsed values
                    // are kept.
                    if (int.TryParse(row.Field<string>("DiasTrabajoAnyo"), out diasTrabajoAnyo))
                        convenio.DiasTrabajoAnyo = diasTrabajoAnyo;
                    else
                        convenio.DiasTrabajoAnyo = 224;
                    if (convenio.DiasTrabajoAnyo == 0)
                        convenio.DiasTrabajoAnyo = 224;

                    // Each agreement gets a new ConceptoSalarialConvenio for every general
                    // concept, filled from that concept's property values. The object returned by
                    // the replicator is the one added.
                    foreach (ConceptoSalarial conceptoGeneral in ConceptosGenerales)
                    {
                        ConceptoSalarialConvenio conceptoSalarialConvenio = ConvenioFactory.CreateConceptoSalarialConvenio();
                        conceptoSalarialConvenio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialConvenio, conceptoGeneral, true);

                        convenio.AddConceptoSalarial(conceptoSalarialConvenio);
                    }

                    conveniosCreados.Add(convenio);

                    // The agreement is persisted only after its concepts are attached.
                    RepositoryFactory.SaveOrUpdate(convenio);
                }
            }
            else
            {
                conveniosCreados = RepositoryFactory.GetAll<ConvenioMaestro>().ToList();
            }

            return conveniosCreados;

        }

        /// <summary>
        /// Builds the default master agreement and persists it.
        /// </summary>
        private void CreateConvenioMaestroBase()
        {
            ConvenioMaestro convenio = CreateConvenioMaestro();

            RepositoryFactory.SaveOrUpdate<ConvenioMaestro>(convenio);

        }


        /// <summary>
        /// Builds the default master agreement without saving it: fixed code "999", fixed
        /// publication and application dates, fixed description and observations, and marked
        /// current. The caller decides whether to save.
        /// </summary>
        private ConvenioMaestro CreateConvenioMaestro()
        {

            ConceptosPagasGarantias conceptosPagasGarantias = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            ConvenioMaestro convenio = ConvenioFactory.CreateConvenioMaestro(conceptosPagasGarantias);
            convenio.FechaPublicacion = new DateTime(1980, 3, 19);
            convenio.FechaAplicacion = new DateTime(1980, 3, 19);
            convenio.Descripcion = "Estatuto de los Trabajadores";
            convenio.Observaciones = "Real Decreto Legislativo 1/1995, de 24 de marzo, por el que se aprueba el texto refundido de la Ley del Estatuto de los Trabajadores.";
            convenio.IsVigente = true;
            convenio.Codigo = "999";

            

            return convenio;
        }

        /// <summary>
        /// Sets the same default values as CreateConvenioMaestro, but on a ConvenioEmpresa built by
        /// ConvenioFactory.CreateConvenio. Changing a default in one method leaves the other
        /// unchanged.
        /// </summary>
        private ConvenioEmpresa CreateConvenioEmpresa()
        {

            ConceptosPagasGarantias conceptosPagasGarantias = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            ConvenioEmpresa convenio = ConvenioFactory.CreateConvenio(conceptosPagasGarantias);
            convenio.FechaPublicacion = new DateTime(1980, 3, 19);
            convenio.FechaAplicacion = new DateTime(1980, 3, 19);
            convenio.Descripcion = "Estatuto de los Trabajadores";
            convenio.Observaciones = "Real Decreto Legislativo 1/1995, de 24 de marzo, por el que se aprueba el texto refundido de la Ley del Estatuto de los Trabajadores.";
            convenio.IsVigente = true;
            convenio.Codigo = "999";



            return convenio;
        }

        /// <summary>
        /// Returns one company condition per type, in input order. Empty input yields an empty
        /// list.
        /// </summary>
        private IList<CondicionCalculoEmpresa> CrearCondicionesCalculoEmpresa(IList<TipoCondicionCalculoEmpresa> tiposCondicionesCalculo)
        {
            IList<CondicionCalculoEmpresa> condiciones = new List<CondicionCalculoEmpresa>();

            foreach (TipoCondicionCalculoEmpresa tipoCondicion in tiposCondicionesCalculo)
            {
                CondicionCalculoEmpresa condicion = CentroFactory.CreateCondicionCalculoEmpresa(tipoCondicion);

                condiciones.Add(condicion);
            }

            return condiciones;
        }


        /// <summary>
        /// Returns one worker condition per type through TrabajadorFactory, in input order. Empty
        /// input yields an empty list.
        /// </summary>
        private IList<CondicionCalculoTrabajador> CrearCondicionesCalculoTrabajador(IList<TipoCondicionCalculoTrabajador> tiposCondicionesCalculo)
        {
            IList<CondicionCalculoTrabajador> condiciones = new List<CondicionCalculoTrabajador>();

            foreach (TipoCondicionCalculoTrabajador tipoCondicion in tiposCondicionesCalculo)
            {
                CondicionCalculoTrabajador condicion = TrabajadorFactory.CreateCondicionCalculoTrabajador(tipoCondicion);

                condiciones.Add(condicion);
            }

            return condiciones;
        }
    }
}
