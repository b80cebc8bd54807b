/*
 * Builds workers from the rows of an imported table and attaches working calendars to a work
 * centre. InsertTrabajadores matches each row to a company and centre, and CreateTrabajador turns
 * each matched row into a worker: RellenarTrabajador fills personal data and RellenarFicha fills
 * the worker's first record section by section. While salary concepts are filled, concepts missing
 * from the assigned agreement are copied from the master list into that agreement and saved.
 * AñadirCalendarios runs separately per centre and needs a province, from the tax address or from
 * the row's postal code, before it adds any calendar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Application;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : IImportEmpresaLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private void AñadirCalendarios(Empresa empresa, Centro centro, DataRow row)
        {
            // The province only gates whether calendars are added; the calendar lookups below
            // filter by year alone.
            Provincia provincia = null;

            if (empresa.DomicilioFiscal != null && empresa.DomicilioFiscal.Provincia != null)
            {
                provincia = empresa.DomicilioFiscal.Provincia;
            }
            else
            {
                //Si no tenemos provincia identificado por el domicilio social, identificamos por el codigo postal.
                var codigoPostal = row.Field<string>("CodigoPostal").SubstringPadLeftSafe(5, '0');
                // Each province's RangosCodigosPostales is a ';' list where entries with '-' are
                // inclusive integer ranges and other entries are exact codes. For example,
                // "12000-12999;13001" matches "12500" by range and "13001" by exact text. The
                // first matching province wins. A non-numeric postal code or range bound makes
                // Convert.ToInt32 throw.
                provincia = Provincias.Where(p => p.RangosCodigosPostales.Split(';').Where(r => r.Contains("-")).
                    Any(r => Convert.ToInt32(codigoPostal) >= Convert.ToInt32(r.Split('-')[0]) && Convert.ToInt32(codigoPostal) <= Convert.ToInt32(r.Split('-')[1])) ||
                    p.RangosCodigosPostales.Split(';').Where(r => !r.Contains("-")).Contains(codigoPostal)).FirstOrDefault();
            }

            if (provincia != null)
            {
                // Adds one calendar entry for the current year and, below, one for the previous
                // year; either is skipped if no calendar exists for that year.
                var calendario = Calendarios.Where(c => c.Anyo == DateTime.Today.Year).FirstOrDefault();

                if (calendario != null)
                {
                    var datosCalendario = CentroFactory.CreateDatosCalendario();
                    datosCalendario.WithCalendario(calendario);
                    datosCalendario.Ejercicio = calendario.Anyo;
                    // The holiday cut-off date is always 31 December of the calendar's own year.
                    datosCalendario.FechaTopeDisfruteVacaciones = new DateTime(calendario.Anyo, 12, 31);

                    centro.WithDatosCalendario(datosCalendario);
                }

                var calendarioAnterior = Calendarios.Where(c => c.Anyo == DateTime.Today.Year - 1).FirstOrDefault();
                if (calendarioAnterior != null)
                {
                    var datosCalendario = CentroFactory.CreateDatosCalendario();
                    datosCalendario.WithCalendario(calendarioAnterior);
                    datosCalendario.Ejercicio = calendarioAnterior.Anyo;
                    datosCalendario.FechaTopeDisfruteVacaciones = new DateTime(calendarioAnterior.Anyo, 12, 31);

                    centro.WithDatosCalendario(datosCalendario);
                }
            }
        }



        /// <summary>
        /// Returns only the workers actually created, in table order. Rows whose company or centre
        /// cannot be resolved are skipped without error.
        /// </summary>
        private IList<Trabajador> InsertTrabajadores(IList<EmpresaLaboral> empresasLaboral, DataTable trabajadoresTable)
        {
            IList<Trabajador> trabajadoresInsertados = new List<Trabajador>();
            foreach (DataRow row in trabajadoresTable.Rows)
            {
                var codigoEmpresa = row.Field<string>("CodigoEmpresa");
                var codigoCentro = string.Empty;

                // The CodigoCentro column is optional; without it, or with an empty value, the
                // company's main centre is used.
                if (trabajadoresTable.Columns.Contains("CodigoCentro"))
                    codigoCentro = row.Field<string>("CodigoCentro");

                var empresaLaboral = empresasLaboral.Where(x => x.Empresa.Codigo == codigoEmpresa).FirstOrDefault();

                if (empresaLaboral != null)
                {
                    if (string.IsNullOrEmpty(codigoCentro) && empresaLaboral.MainCentro != null)
                        codigoCentro = empresaLaboral.MainCentro.Codigo;

                    var centro = empresaLaboral.Centros.Where(x => x.Codigo == codigoCentro).FirstOrDefault();

                    // Falls back to MainCentro when it is not in the Centros list but its code
                    // matches, so a defaulted main centre code still resolves.
                    if (centro == null && empresaLaboral.MainCentro != null && empresaLaboral.MainCentro.Codigo == codigoCentro)
                        centro = empresaLaboral.MainCentro;

                    if (centro != null)
                    {
                        var trabajador = CreateTrabajador(empresaLaboral, centro, row);
                        trabajadoresInsertados.Add(trabajador);
                    }
                }
            }
            return trabajadoresInsertados;
        }

        /// <summary>
        /// The clave de percepción is matched by exact code and may be null when the row's code is
        /// unknown.
        /// </summary>
        private Trabajador CreateTrabajador(EmpresaLaboral empresaLaboral, Centro centro, DataRow row)
        {
            var condiciones = CrearCondicionesCalculoTrabajador(TiposCondicionesCalculoTrabajador);
            var clavePercepcion = ClavesPercepcionIRPF.Where(x => x.Codigo == row.Field<string>("ClavePercepcion"))
                .FirstOrDefault();

            var trabajador = TrabajadorFactory.CreateTrabajador(empresaLaboral.Id, condiciones.ToList(), clavePercepcion, false);
            
            RellenarTrabajador(trabajador, empresaLaboral, centro, row);
            // Only the first record created by the factory is filled. RellenarTrabajador runs
            // first so personal data is set before the record sections.
            var ficha = trabajador.Fichas.FirstOrDefault();
            RellenarFicha(trabajador, ficha, empresaLaboral, centro, row);

            return trabajador;
        }

        private void RellenarTrabajador(Trabajador trabajador, EmpresaLaboral empresaLaboral, Centro centro, DataRow row)
        {
            var nombreTrabajador = row.Field<string>("NombreTrabajador");
            var nombre = string.Empty;
            var apellido = string.Empty;
            var segundoApellido = string.Empty;
            // SplitNombreCompleto writes the first name and both surnames back through the ref
            // variables.
            nombreTrabajador.SplitNombreCompleto(ref nombre, ref apellido, ref segundoApellido);

            trabajador.Nombre = nombre;
            trabajador.Apellido = apellido;
            trabajador.SegundoApellido = segundoApellido;
            trabajador.CodigoTrabajador = row.Field<string>("CodigoTrabajador");
            trabajador.NifCif = row.Field<string>("NifTrabajador");
            trabajador.FechaNacimiento = row.Field<string>("FechaNacimiento").Safe().Trim().ToDateTimeNullable();
            // Slashes are stripped from the NAF, so "28/1234567/89" becomes "28123456789".
            trabajador.NAF = row.Field<string>("NAF").Safe().Trim().Replace("/", "");
            TipoDocumentoNifEnum tipoDocumento;

            // TipoDocumento is optional and parsed by its integer value. A missing or blank column
            // defaults to NIF, and the repository entry with that value is then assigned.
            if (row.Table.Columns.Contains("TipoDocumento") && !string.IsNullOrEmpty(row.Field<string>("TipoDocumento").Safe().Trim()))
                tipoDocumento = row.Field<string>("TipoDocumento").Safe().Trim().GetEnumByIntValue<TipoDocumentoNifEnum>();
            else
                tipoDocumento = TipoDocumentoNifEnum.NIF;

            trabajador.TipoDocumento = RepositoryFactory.GetAll<TipoDocumentoNif>().Where(x => x.Value == tipoDocumento).FirstOrDefault();

            // Nationality is matched by exact country name. An empty value or an unmatched name
            // both fall back to the country named "ESPAÑA".
            if (string.IsNullOrEmpty(row.Field<string>("Nacionalidad")))
            {
                trabajador.Nacionalidad = Paises.Where(x => x.Nombre == "ESPAÑA").FirstOrDefault();
            }
            else
            {
                var pais = Paises.Where(x => x.Nombre == row.Field<string>("Nacionalidad")).FirstOrDefault();

                if (pais != null)
                    trabajador.Nacionalidad = pais;
                else
                    trabajador.Nacionalidad = Paises.Where(x => x.Nombre == "ESPAÑA").FirstOrDefault();
            }
        }

        /// <summary>
        /// Salary concepts are filled last. They read the collective agreement from
        /// DatosIdentificacion and the salary reduction percentage from DatosConceptosSalariales,
        /// so they see whatever the earlier steps have set.
        /// </summary>
        private void RellenarFicha(Trabajador trabajador, Ficha ficha, EmpresaLaboral empresaLaboral, Centro centro, DataRow row)
        {
            DatosIdentificacion(ficha, row, centro);
            DatosContrato(ficha, row);
            DatosIRPF(ficha, row);
            DatosParametros(ficha, row);
            DatosConceptosSalariales(empresaLaboral, trabajador, ficha, row);
        }

        

        /// <summary>
        /// Master concepts are loaded once per worker and reused for all twenty slots.
        /// </summary>
        private void DatosConceptosSalariales(EmpresaLaboral empresaLaboral, Trabajador trabajador, Ficha ficha, DataRow row)
        {
            //No tenemos estructura. Hacemos el calculo al reves. Tenemos los calculos y debemos compactarlos en estructura (Bruto/Neto).
            var conceptosMaestro = RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.
                ConceptosSalarialesMaestro()).ToList();

            // Concept data comes in up to twenty numbered column triples (code, key, amount). A
            // slot is used only if all three columns exist and the code is not empty.
            for (var i = 1; i <= 20; i++)
            {
                if (row.Table.Columns.Contains("CodConcepto" + i.ToString()) && row.Table.Columns.Contains("ClaveConcepto" + i.ToString()) && row.Table.Columns.Contains("ImpConcepto" + i.ToString()))
                {
                    if (string.IsNullOrEmpty(row.Field<string>("CodConcepto" + i.ToString())))
                    {
                        continue;
                    }
                    //Comprobamos si el concepto está metido como propio del trabajador o viene como propio del convenio.
                    if (ficha.DatosIdentificacion.ConvenioColectivo != null && ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales != null)
                    {
                        var concepto = ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Where(cs => cs.Codigo.ToString() == row.Field<string>("CodConcepto" + i.ToString())).FirstOrDefault();

                        if (concepto == null)
                        {
                            //Si el concepto no está en el convenio, lo cogemos del básico de laboral.
                            var conceptoMaestro = conceptosMaestro.FirstOrDefault
                                (cs => cs.Codigo.ToString() == row.Field<string>("CodConcepto" + i.ToString()));

                            //Comprobamos si el concepto está en el convenio.
                            if (!((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Any(cs => cs.Codigo.ToString() == row.Field<string>("CodConcepto" + i.ToString())))
                            {
                                // A concept missing from the agreement is cloned from the master
                                // concept with the same code, marked as non-master, added to the
                                // agreement and saved. Later workers on the same agreement then
                                // find it directly.
                                var conceptoClone = ConvenioFactory.CreateConceptoSalarialConvenio();
                                conceptoClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptoSalarialConvenio, ConceptoSalarial>(conceptoClone, conceptoMaestro, true);
                                conceptoClone.EsMaestro = false;

                                ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Add(conceptoClone);
                                RepositoryFactory.SaveOrUpdate<ConvenioEmpresa>(ficha.DatosIdentificacion.ConvenioColectivo);

                                //Utilizamos el objeto concepto para añadirlo al trabajador y que no tengamos que repetir la búsqueda.
                                concepto = ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Where(cs => cs.Codigo.ToString() == row.Field<string>("CodConcepto" + i.ToString())).FirstOrDefault();
                            }
                        }

                        if (concepto != null)
                        {
                            //Obtengo la clave de valor del concepto
                            var claveValorInformacion = row.Field<string>("ClaveConcepto" + i.ToString()).Split('_');
                            // The key is "CLAVE" or "CLAVE_X". The part before '_' is parsed by
                            // enum name, and the optional suffix selects gross or net below.
                            var claveCalculo = claveValorInformacion[0].GetEnumByEnumToString<ClaveCalculoConceptoSalarial>();
                            //Valor del concepto.
                            var valor = row.Field<string>("ImpConcepto" + i.ToString()).Safe().ToDecimal();
                            decimal? valorMinReducido = null;

                            var porcentajeReduccion = ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;
                            // With a positive reduction percentage, the reduced minimum is the
                            // value times percentage/100, rounded. For example, 1000 at 20 gives
                            // 200.
                            if (porcentajeReduccion != null && porcentajeReduccion > 0)
                                valorMinReducido = (valor * (porcentajeReduccion.Value / 100)).Redondear();

                            var conceptoTrabajador = TrabajadorFactory.
                            CreateConceptoSalarialTrabajador(concepto, claveCalculo, valor, valorMinReducido, null);

                            //Bruto/Neto
                            if (claveValorInformacion.Count() == 2)
                            {
                                var seleccionado = claveValorInformacion[1];
                                // Only "B" maps to BM; any other suffix maps to NM.
                                var brutoNetoTrabajador = (seleccionado == "B" ? BrutoNetoTrabajador.BM : BrutoNetoTrabajador.NM);
                                conceptoTrabajador.BrutoNetoTrabajador = brutoNetoTrabajador;

                                if (ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count > 0)
                                {
                                    // A gross/net concept is linked to every concept already added
                                    // to this record, so slot order decides which concepts it
                                    // covers.
                                    foreach (var concepro in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                                        conceptoTrabajador.AddConceptoAsociado(concepro);
                                }
                            }
                            ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(conceptoTrabajador);
                        }
                    }
                }
            }
        }

       
        
        /// <summary>
        /// Payment CCC data is added before particularities are applied.
        /// </summary>
        private void DatosParametros(Ficha ficha, DataRow row)
        {
            AñadirDatosCCCPago(ficha, row);

            if (row.Table.Columns.Contains("Particularidades"))
            {
                // Particularities are a ';' list of condition codes. Each code that matches a
                // calculation condition of the record is marked as applied, and unknown codes are
                // ignored.
                var particularidades = row.Field<string>("Particularidades").Split(';').ToArray();

                foreach (var p in particularidades)
                {
                    var particularidadTrabajador = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.
                            Where(ps => ps.CondicionCalculo.Codigo == p).FirstOrDefault();

                    if (particularidadTrabajador != null)
                        particularidadTrabajador.IsApplied = true;
                }
            }
        }
    }
}
