/*
 * Builds one work centre (Centro) for an imported company from a single row of the import data and
 * attaches it to its related records. CreateCentro runs the helpers in a fixed order: base centre
 * and IRPF period, contribution account, tax office, mutual and CNAE, fiscal heading,
 * representative, bank account, registered address copied from the company, calendars, and then
 * collective agreements parsed from the "Convenio" column. The helpers match row values against
 * lookup lists and factories held by the partial class (Bancos, Mutuas, LineasCnae, Epigrafes,
 * Regimenes, ConceptosGenerales, RepositoryFactory). The "IRPFMensualTrimestral" column is read
 * twice: once to pick the centre's IRPF period, and once at the end to set the model flags on the
 * shared EmpresaLaboral.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Activo = Ralrolio.Evolution.Domain.Entities.Maestros.Activo;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : IImportEmpresaLaboralService, ITransientDependency, IDbContextScoped
    {
        Centro CreateCentro(Empresa empresa, Dictionary<string, DataTable> dictionary, DataRow centroRow, EmpresaLaboral empresaLaboral, IList<ConvenioMaestro> convenios)
        {
            //Crear el Ccentro
            var centro = CrearCentroBase(centroRow, empresa.NombreEmpresa);

            //Asignar CCC
            AsignarCCC(centroRow, centro);

            //Asignar Hacienda, mutua, cnae
            AsignarHaciendaMutuaCNAE(centroRow, centro);

            //Asignar epigrafe Fiscal
            AsignarEpigrafeFiscal(centroRow, centro);

            //Asignar representante
            AsignarRepresentante(centroRow, centro);

            //Asignar Cuenta Bank
            AsignarCuentaBanco(centroRow, centro);

            //CrearDomicilio Social
            CrearDomicilioSocial(empresa, centro);

            //Añadir calendarios
            AñadirCalendarios(empresa, centro, centroRow);

            //Añadir convenios del centro
            var convenio = centroRow.Field<string>("Convenio");
            // The column holds agreements separated by ';', each written as code-year. For
            // example, "A1-2023;B2-2022" gives two entries.
            var convenioEncabezamientoList = convenio.Safe().Split(';').ToList();

            foreach (var convenioEncabezamiento in convenioEncabezamientoList)
            {
                // An entry without exactly one '-' is skipped with no agreement added. This covers
                // "A1" and "A1-2023-X".
                var spltcon = convenioEncabezamiento.Split('-');
                if (spltcon.Length == 2)
                {
                    var codigoConvenio = spltcon[0];
                    var anyoConvenio = spltcon[1];

                    // An exact code and year match in the supplied master list is tried first.
                    // Otherwise the first master with the same code supplies the year. If no
                    // master has the code, the parameterless overload is used.
                    if (convenios.Any(x => x.Codigo == codigoConvenio && x.Anyo == anyoConvenio))
                    {
                        var convenioEmp = CreateConvenioEmpresa(codigoConvenio, anyoConvenio, empresa.Codigo, centro.Codigo);
                        centro.AddConvenio(convenioEmp);
                    }
                    else if (convenios.Any(x => x.Codigo == codigoConvenio))
                    {
                        var convenioEmp = CreateConvenioEmpresa(codigoConvenio, convenios.FirstOrDefault(x => x.Codigo == codigoConvenio).Anyo, empresa.Codigo, centro.Codigo);
                        centro.AddConvenio(convenioEmp);
                    }
                    else
                    {
                        var convenioEmp = CreateConvenioEmpresa();
                        centro.AddConvenio(convenioEmp);
                    }
                }
            }

            // Only a trimmed "M" or "T" changes the flags. Null, empty or any other value leaves
            // the four model flags on empresaLaboral as they were.
            var estado = centroRow.Field<string>("IRPFMensualTrimestral");

            if (!string.IsNullOrEmpty(estado) && estado.Trim() == "M")
            {
                // Monthly and quarterly are set as opposites, so models 111 and 216 always share
                // one period.
                empresaLaboral.Modelo111Mensual = true;
                empresaLaboral.Modelo216Mensual = true;
                empresaLaboral.Modelo111Trimestral = false;
                empresaLaboral.Modelo216Trimestral = false;
            }
            else if (!string.IsNullOrEmpty(estado) && estado.Trim() == "T")
            {
                empresaLaboral.Modelo111Mensual = false;
                empresaLaboral.Modelo216Mensual = false;
                empresaLaboral.Modelo111Trimestral = true;
                empresaLaboral.Modelo216Trimestral = true;
            }

            return centro;
        }

        /// <summary>
        /// Returns null when no master agreement has the code. A code-only fallback can pick a
        /// master from a different year, but the result still keeps the requested anyoConvenio.
        /// </summary>
        ConvenioEmpresa CreateConvenioEmpresa(string codigoConvenio, string anyoConvenio, string codigoEmpresa, string codigoCentro)
        {
            ConvenioMaestro convenioMaestro = RepositoryFactory.GetAll<ConvenioMaestro>().Where(x =>
                x.Codigo == codigoConvenio &&
                x.Anyo == anyoConvenio).FirstOrDefault();

            if (convenioMaestro == null)
            {
                convenioMaestro = RepositoryFactory.GetAll<ConvenioMaestro>().Where(x =>
                    x.Codigo == codigoConvenio).FirstOrDefault();
            }

            if (convenioMaestro != null)
            {
                // This lookup runs only after a master is found. Its result is the input
                // ConvenioFactory needs to create the agreement.
                var conceptosPagasGarantias = RepositoryFactory.GetSingleMatching(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));

                var convenio = ConvenioFactory.CreateConvenio(conceptosPagasGarantias);
                convenio.FechaPublicacion = convenioMaestro.FechaPublicacion;
                convenio.FechaAplicacion = convenioMaestro.FechaAplicacion;
                convenio.Descripcion = convenioMaestro.Descripcion;
                convenio.IsVigente = true;
                convenio.Codigo = codigoConvenio;
                // Code and year come from the arguments, not from the master, so a fallback match
                // keeps the caller's year.
                convenio.Anyo = anyoConvenio;
                convenio.ConvenioSeguridadSocial = convenioMaestro.ConvenioSeguridadSocial;
                convenio.HorasTrabajoAnyo = convenioMaestro.HorasTrabajoAnyo;
                convenio.DiasTrabajoAnyo = convenioMaestro.DiasTrabajoAnyo;

                // Each general salary concept is copied into a new agreement concept through
                // CopyPropertyValuesFromDto. The returned instance replaces the one from the
                // factory before it is added.
                foreach (var conceptoSalarial in ConceptosGenerales)
                {
                    var conceptoSalarialConvenio = ConvenioFactory.CreateConceptoSalarialConvenio();
                    conceptoSalarialConvenio = conceptoSalarialConvenio.
                        CopyPropertyValuesFromDto<ConceptoSalarialConvenio, ConceptoSalarial>(conceptoSalarial);

                    convenio.AddConceptoSalarial(conceptoSalarialConvenio);
                }

                return convenio;
            }
            else
            {
                return null;
            }
        }

        void AsignarCuentaBanco(DataRow CentroRow, Centro centro)
        {
            //Cuenta Bancaria
            var IBAN = CentroRow.Field<string>("CuentaBanco");
            // An empty or null value adds no bank account. Otherwise the value must have at least
            // 8 characters for Substring(4, 4). For example, "ES9121000418450200051332" gives bank
            // code "2100".
            if (!string.IsNullOrEmpty(IBAN))
            {
                string cuenta = IBAN.Remove(0, 4); //Quitar los 4 primeros caracteres ("ES" + 2 primeros digitos del ctrl)

                // Only banks marked Activo can match. If none matches, banco stays null and the
                // swift code stays empty, and the account is still created with both values.
                Banco banco = Bancos.Where(x => x.CodigoBanco == IBAN.Substring(4, 4) && x.Activo == Activo.Activo).FirstOrDefault();

                string swift = string.Empty;

                if (banco != null)
                {
                    swift = banco.SWIFTBIC;
                }

                var cuentaBanco = CuentaBancoFactory.CreateCuentaBanco(0, banco, swift, IBAN, cuenta, TipoCuentaBanco.Concepto);
                // The imported account is flagged as the centre's principal one.
                cuentaBanco.Principal = true;

                centro.AddCuentaBanco(cuentaBanco);
            }
        }

        static void AsignarRepresentante(DataRow CentroRow, Centro centro)
        {
            //representante
            var representante = CentroFactory.CreateRepresentante();
            representante.NifCif = CentroRow.Field<string>("DniRepresentante");
            representante.Cargo = CentroRow.Field<string>("CargoRepresentante");
            string nombreApellidos = CentroRow.Field<string>("NombreDelRepresentanteLegal");

            string nombre = string.Empty;
            string apellido1 = string.Empty;
            string apellido2 = string.Empty;

            // The representative is added only when it has an NifCif. The full name from
            // "NombreDelRepresentanteLegal" is split only in that case.
            if (!string.IsNullOrEmpty(representante.NifCif))
            {
                nombreApellidos.SplitNombreCompleto(ref nombre, ref apellido1, ref apellido2);

                representante.Nombre = nombre;
                representante.Apellido = apellido1;
                representante.SegundoApellido = apellido2;
                centro.AddRepresentante(representante);
            }
        }

        void AsignarHaciendaMutuaCNAE(DataRow CentroRow, Centro centro)
        {
            //AsignarHacienda
            var adminHacienda = AdministracionesHacienda.Where(x => x.Codigo == CentroRow.Field<object>("CodDelegacion").Safe().PadLeft(3, 'X')).FirstOrDefault();
            // The tax office and the mutual are assigned even when the lookup returns null. The
            // CNAE line below is added only when found.
            centro.ConfiguracionIrpf.AssignAdministracionHacienda(adminHacienda);

            //Asignar Mutua Accidentes
            var mutua = Mutuas.Where(x => x.Codigo == CentroRow.Field<object>("CodMutuaAccidentes").Safe().PadLeft(4, 'X')).FirstOrDefault();
            centro.ConfiguracionSeguridadSocial.AssignMutuaAccidente(mutua);

            //Asignar CNAE
            var linea = LineasCnae.Where(x => x.Codigo == CentroRow.Field<object>("CNAE").Safe().PadLeft(4, 'X')).FirstOrDefault();
            if (linea != null)
                centro.ConfiguracionSeguridadSocial.AddCodigoCnae(linea);
        }

        void AsignarEpigrafeFiscal(DataRow CentroRow, Centro centro)
        {
            // A table without an "EpigrafeFiscal" column assigns no economic activity at all.
            if (CentroRow.Table.Columns.Contains("EpigrafeFiscal"))
            {
                Epigrafe epigrafe = null;

                var epigrafeFiscal = CentroRow.Field<string>("EpigrafeFiscal");
                // A value such as "651.2" is split into heading code "651" and section "2"; a null
                // value in an existing column assigns no economic activity.
                if (epigrafeFiscal == null)
                    return;

                if (epigrafeFiscal.Contains("."))
                {
                    var epigrafeSplit = epigrafeFiscal.Split('.').ToList();

                    // Only the text before the first dot is compared with the Epigrafe codes. The
                    // section part is not used in the lookup.
                    epigrafe = Epigrafes.Where(x => x.Codigo == epigrafeSplit[0]).FirstOrDefault();
                }
                else
                    epigrafe = Epigrafes.Where(x => x.Codigo == epigrafeFiscal).FirstOrDefault();

                // An unknown heading leaves the centre's activity unassigned.
                if (epigrafe != null)
                    centro.ConfiguracionIrpf.AssignActividadEconomica(epigrafe);
            }


        }
        static void AsignarCCC(DataRow CentroRow, Centro centro)
        {
            //CCC
            var ccc = CentroFactory.CreateCuentaCotizacion();
            ccc.Codigo = CentroRow.Field<string>("CodigoCuentaCotizacion");
            // The contribution account starts at StartOfYear() of the current date, not at a date
            // read from the row.
            ccc.FechaDesde = DateTime.Now.StartOfYear();
            centro.ConfiguracionSeguridadSocial.AddCuentaCotizacion(ccc);
        }

        /// <summary>
        /// Builds the bare centre: calculation conditions, IRPF period, regime, and the shared
        /// pais, FormatoPresentancion and Agencia values.
        /// </summary>
        Centro CrearCentroBase(DataRow CentroRow, string nombreEmpresa)
        {
            //Crear el Centro
            var estado = CentroRow.Field<string>("IRPFMensualTrimestral");

            IList<CondicionCalculoEmpresa> tiposCondicionesCalculoEmpñresa = CrearCondicionesCalculoEmpresa(TiposCondicionesCalculoEmpresa);

            PeriodoPresentacionIrpf periodoPresentacionIRPF = null;

            // A trimmed "M" selects the monthly period and "T" the quarterly one. Any other value
            // passes a null period to CreateCentro.
            if (!string.IsNullOrEmpty(estado) && estado.Trim() == "M")
                periodoPresentacionIRPF = PeriodosPresentacionIRPf.Where(x => x.Value == EPeriodoPresentacionIrpf.DeclaracionMensual).FirstOrDefault();
            else if (!string.IsNullOrEmpty(estado) && estado.Trim() == "T")
                periodoPresentacionIRPF = PeriodosPresentacionIRPf.Where(x => x.Value == EPeriodoPresentacionIrpf.DeclaracionTrimestral).FirstOrDefault();

            // The regime is matched on its social security code. No match passes null to the
            // factory.
            var regimen = Regimenes.Where(x => x.CodigoSeguridadSocial == CentroRow.Field<string>("CodigoRegimen")).FirstOrDefault();
            var centro = CentroFactory.CreateCentro(tiposCondicionesCalculoEmpñresa, false, regimen, pais, null,
                                                    periodoPresentacionIRPF, FormatoPresentancion, Agencia);
            centro.Codigo = CentroRow.Field<string>("CodigoCentro");
            // The centre takes the company's name. The row has no name column of its own.
            centro.Nombre = nombreEmpresa;
            return centro;
        }

        void CrearDomicilioSocial(Empresa empresa, Centro centro)
        {
            var domicilioSocial = DomicilioFactory.CreateDomicilio();
            // Without a company fiscal address, an empty domicile with no domicile type is still
            // added to the centre.
            if (empresa.DomicilioFiscal != null)
            {
                //La calle la tenemos en el primer campo de la empresa
                domicilioSocial.NombreVia = empresa.DomicilioFiscal.NombreVia;
                domicilioSocial.CodigoPostal = empresa.DomicilioFiscal.CodigoPostal;
                domicilioSocial.WithPoblacion(empresa.DomicilioFiscal.Poblacion);
                domicilioSocial.WithProvincia(empresa.DomicilioFiscal.Provincia);
                domicilioSocial.Telefono = empresa.DomicilioFiscal.Telefono;

                // The social domicile type is looked up through RepositoryFactoryString and
                // assigned only when the fields were copied.
                domicilioSocial.AssignTipoDomicilio(RepositoryFactoryString.GetSingleMatching(DomicilioSpecification.GetTipoDomicilioSocial()));
            }
            centro.AddDomicilio(domicilioSocial);
        }
    }
}
