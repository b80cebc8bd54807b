/*
 * Fills a worker's Ficha from one DataRow of an import table: the bank account used for payment,
 * IRPF withholding data, identification data (work centre, collective agreement, category, extra
 * pays, address, sex, CNO) and contract data (dates, durations, weekly days and hours). Most
 * values are resolved by matching row text against in-memory catalogues such as Bancos,
 * Poblaciones, Provincias, TipoVias, CodigosCno and the IRPF key lists. When no entry matches, the
 * field is usually left null. Many optional columns are skipped when the table lacks them, but
 * some, such as Convenio, CodigoPostal, Telefono, Email and FechaAlta, are read with no check, so
 * the table must contain them. DatosIdentificacion must run before DatosContrato: the category it
 * assigns is the fallback for the weekly days and hours and the basis for the working-day load.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Domain.Factories.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Bancos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
    using System;
    using System.Data;
    using System.Linq;
    public partial class ImportLaboralService : IImportEmpresaLaboralService
    {
        /// <summary>
        /// Does nothing unless the CuentaBancoTrabajador column exists and holds a non-empty value.
        /// The value is taken as the account code plus, when it has exactly 24 characters, the IBAN
        /// as given.
        /// </summary>
        private void AñadirDatosCCCPago(Ficha ficha, DataRow row)
        {
            if (row.Table.Columns.Contains("CuentaBancoTrabajador"))
            {
                string codigoCuenta = row.Field<string>("CuentaBancoTrabajador");
                if (!string.IsNullOrEmpty(codigoCuenta))
                {
                    string ibanFichero = string.Empty;
                    // El tema del IBAN esta en el codigoEntidad = ES13 (codigo país España) y los dos primeros digitos son un número de control
                    if (codigoCuenta.Length == 24)
                    {
                        // A 24-character value is kept whole as the IBAN, and codigoCuenta becomes
                        // its last 20 characters. Those 20 characters begin with the entity code.
                        ibanFichero = codigoCuenta;
                        //quitamos los 4 primeros caracteres del codigo cuenta: codigo país(2)+control(2)
                        codigoCuenta = codigoCuenta.Substring(4);
                    }
                    //calculamos el BICSWIFT
                    var banco = Bancos.Where(x => x.CodigoEntidad == codigoCuenta.SubstringSafe(0,4)).FirstOrDefault();
                    // The bank is matched on the first four characters of the remaining account
                    // code. If no entry in Bancos has that CodigoEntidad, CodigoSwift stays an
                    // empty string rather than null.
                    var bicSwift = string.Empty;
                    if (banco != null)
                    {
                        bicSwift = banco.SWIFTBIC;
                    }
                    

                    DatosCCCPago datosCc = TrabajadorFactory.CreateDatosCuentaPago();

                    datosCc.CodigoCuenta = codigoCuenta;
                    datosCc.CodigoSwift = bicSwift;
                    // Importe is fixed at 100 for every imported account, whatever the row
                    // contains.
                    datosCc.Importe = 100;
                    // Si no tiene el IBAM en el fichero lo calculamos
                    if (string.IsNullOrEmpty(ibanFichero))
                    {                        
                        // The IBAN is calculated only when the row did not supply a 24-character
                        // value. For any other length, codigoCuenta is used exactly as read.
                        TrabajadorFactory.CalcularIBAN(codigoCuenta, ref ibanFichero);
                    }
                    datosCc.CodigoIban = ibanFichero;

                    // Each call appends a new DatosCCCPago, so processing the same row twice adds
                    // two payment entries.
                    ficha.DatosParametros.FormasPago.AddDatosCCCPago(datosCc);

                }
            }
            
        }

        private void DatosIRPF(Ficha ficha, DataRow row)
        {
            // The IRPF perception key is looked up by the RetencionIRPF code. If there is no
            // match, key "A" is used. If that is also missing, null is passed to
            // WithClavePercepcionIrpf.
            ClavePercepcionIrpf clavePercepcion = this.ClavesPercepcionIRPF.Where(x => x.Codigo == row.Field<string>("RetencionIRPF")).FirstOrDefault();
            if (clavePercepcion == null)
                clavePercepcion = this.clavesPercepcionIRPF.Where(x => x.Codigo == "A").FirstOrDefault();
            ficha.DatosIrpf.WithClavePercepcionIrpf(clavePercepcion);

            // Residencia
            if (row.Table.Columns.Contains("Residente"))
            {
                // A Residente value of "N" or "NO", in any letter case, marks the worker as
                // non-resident. Any other value, including empty, marks the worker as resident.
                var residencia = row.Table.Columns.Contains("Residente") ? row.Field<string>("Residente").Safe().ToUpper() == "N" || row.Field<string>("Residente").Safe().ToUpper() == "NO" ? true : false : false;
                ficha.DatosIrpf.TrabajadorNoResidente = residencia;

                // A subkey is applied only when an IRPF key was resolved and the catalogue has a
                // subkey with that code belonging to that same key, compared by Id. Otherwise the
                // existing subkey is left as it is.
                if (row.Table.Columns.Contains("SubclaveIRPF") && clavePercepcion != null)
                {
                    string subclavePercepcion = row.Field<string>("SubclaveIRPF");
                    // Tabla 82: Subclave percepcion que depende de clave percepcion y subclave percepcion
                    if (SubClavesPercepcionIRPF.Where(x => x.ClavePercepcionIrpf.Id == clavePercepcion.Id && x.Codigo == subclavePercepcion).FirstOrDefault() != null)
                        ficha.DatosIrpf.WithSubClavePercepcionIrpf(SubClavesPercepcionIRPF.Where(x => x.ClavePercepcionIrpf.Id == clavePercepcion.Id && x.Codigo == subclavePercepcion).FirstOrDefault());
                }

                // The family and labour situations are filled only inside the Residente branch, so
                // a table without that column skips both.
                SituacionFamiliar(ficha, row);
                SituacionLaboral(ficha, row);

            }
        }

        /// <summary>
        /// The centre is assigned first. The agreement is then chosen from that centre's Convenios.
        /// The category, extra pays, address, sex and CNO steps that follow depend on the result.
        /// </summary>
        private void DatosIdentificacion(Ficha ficha, DataRow row, Centro centro)
        {
            ficha.DatosIdentificacion.CentroTrabajo = centro;
            if (row.Table.Columns.Contains("PuestoTrabajo"))
                ficha.DatosIdentificacion.PuestoTrabajo = row.Field<string>("PuestoTrabajo");

            var convenioString = row.Field<string>("Convenio");
            if (!string.IsNullOrEmpty(convenioString))
            {
                // For example, "123-2020" splits into two parts. The code first tries an exact
                // match of Codigo + "-" + Anyo, then falls back to Codigo == "123" with any year.
                // A value such as "123" or "1-2-3" does not give two parts and falls to the
                // centre's first agreement, which is null when the centre has none.
                var convenioString2 = convenioString.Split('-');
                if (convenioString2.Length == 2)
                {
                    // Primero intentamos buscar el convenio por la referencia
                    var convenio = centro.Convenios.Where(x=> x.Codigo + "-" + x.Anyo == convenioString).FirstOrDefault();
                    if (convenio != null)
                        ficha.DatosIdentificacion.ConvenioColectivo = convenio;
                    else
                    { // Si no hemos encontrado el convenio por la referencia, buscamos por el codigo convenio que es el primer campo.
                        convenio = centro.Convenios.Where(x => x.Codigo == convenioString2[0]).FirstOrDefault();
                        if (convenio != null)
                            ficha.DatosIdentificacion.ConvenioColectivo = convenio;
                    }

                }
                else
                    // Valor por defecto: el primer convenio del centro
                    ficha.DatosIdentificacion.ConvenioColectivo = centro.Convenios.FirstOrDefault();
            }
            else
            {
                //Si no nos han pasado la referencia del convenio, cogemos el convenio del centro si solo hay uno
                ficha.DatosIdentificacion.ConvenioColectivo = centro.Convenios.Count() == 1 ? centro.Convenios.FirstOrDefault() : null;
            }

            // These calls must follow the agreement assignment, because SetCodigoCategoria and
            // AsignarPagasExtra read ConvenioColectivo.
            SetCodigoCategoria(ficha, row);
            AsignarPagasExtra(ficha);
            CreateDomicilioFicha(ficha, row);
            SexoTrabajador(ficha, row);
            SetCodigoCno(ficha, row);
        }

        /// <summary>
        /// The category is looked up only when the code is non-empty and the agreement has at least
        /// one category.
        /// </summary>
        private void SetCodigoCategoria(Ficha ficha, DataRow row)
        {
            if (row.Table.Columns.Contains("CodigoCategoria"))
            {
                var codigoCategoria = row.Field<string>("CodigoCategoria");
                // Si tenemos convenio colectivo, seteamos el puesto de trabajo y además los datos que dependan de este.
                if (!string.IsNullOrEmpty(codigoCategoria) && ficha.DatosIdentificacion.ConvenioColectivo != null && ficha.DatosIdentificacion.ConvenioColectivo.Categorias != null && ficha.DatosIdentificacion.ConvenioColectivo.Categorias.Count > 0)
                {
                    // Buscamos la categoria con el máximo año.
                    Categoria categoria = ficha.DatosIdentificacion.ConvenioColectivo.Categorias.Where(x => x.Codigo.ToString() == codigoCategoria).OrderByDescending(x => x.Anyo).FirstOrDefault();
                    // When several categories share the code, the one with the highest Anyo is
                    // taken. CategoriaConvenio is overwritten even when no match is found (null).
                    // Salary concepts are loaded into the ficha only when the chosen category has
                    // some.
                    ficha.DatosIdentificacion.CategoriaConvenio = categoria;

                    // Además cargamos los datos de la categoria en los B y C
                    if (categoria != null && categoria.ConceptosSalariales != null && categoria.ConceptosSalariales.Count > 0)
                    {
                        // Provisionamos los datos en la categoria
                        ConvenioService.ActualizarDatosConceptosSalarialesTrabajador(true, true, true, true, categoria, ficha);
                    }
                }
            }
        }

        private void SetCodigoCno(Ficha ficha, DataRow row)
        {
            if (row.Table.Columns.Contains("CNO"))
            {
                var cno = row.Field<string>("CNO");
                //Comprobación que es el CNO de 4 dígitos
                if (!string.IsNullOrEmpty(cno) && cno.Count() == 4)
                {
                    //Vamos a extraer los 2 primeros dígitos del código: grupo
                    string grupo = cno.SubstringSafe(0, 2);
                    // The lookup uses the full four-character code. If no catalogue entry matches,
                    // CodigoCNO is set to null.
                    CodigoCNO codigoCno = this.CodigosCno.Where(x => x.Codigo == cno).FirstOrDefault();

                    ficha.DatosIdentificacion.CodigoCNO = codigoCno;
                }
            }
        }

        /// <summary>
        /// Adds one PagaExtraTrabajador for each extra pay of the agreement. It appends to the
        /// existing list, so it must run once per ficha to avoid duplicates.
        /// </summary>
        private static void AsignarPagasExtra(Ficha ficha)
        {
            // El trabajador coge por defecto las pagas extra del convenio.
            if (ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null && ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra != null)
            {
                foreach (PagaExtra tipoPagaExtra in ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra)
                {
                    PagaExtraTrabajador pagaExtraTrabajador = TrabajadorFactory.CreatePagaExtra(tipoPagaExtra);
                    ficha.PagasExtra.Add(pagaExtraTrabajador);
                }
            }
        }

        private static void SexoTrabajador(Ficha ficha, DataRow row)
        {
            if (row.Table.Columns.Contains("sexo"))
            {
                // "M" or "MUJER", after trimming and upper-casing, gives Mujer. Any other value,
                // including empty, gives Hombre.
                TipoSexo tipoSexo = row.Field<string>("sexo").Safe().ToUpper().Trim() == "M" || row.Field<string>("sexo").Safe().ToUpper().Trim() == "MUJER" ? TipoSexo.Mujer : TipoSexo.Hombre;
                ficha.DatosIdentificacion.Sexo = tipoSexo;
            }
        }

        private void CreateDomicilioFicha(Ficha ficha, DataRow row)
        {
            // Domicilio
            Evolution.Domain.Entities.Empresas.Domicilio domicilio = DomicilioFactory.CreateDomicilio();
            // The postal code passes through SubstringPadLeftSafe(5, '0') before it is used for
            // every lookup below.
            domicilio.CodigoPostal = row.Field<string>("CodigoPostal").SubstringPadLeftSafe(5, '0');

            // Buscamos la población 
            Poblacion poblacion = Poblaciones.Where(x => x.Codigo == domicilio.CodigoPostal).FirstOrDefault();
            // The population is first matched by its Codigo against the postal code, then by its
            // CodigoPostal.
            if (poblacion == null) poblacion = Poblaciones.Where(x => x.CodigoPostal == domicilio.CodigoPostal).FirstOrDefault();
            domicilio.WithPoblacion(poblacion);

            // Si la poblacion existe le asignamos su provincia
            if (poblacion != null) domicilio.WithProvincia(poblacion.Provincia);

            // Si no hay provincia en el domicilio la buscamos por los dos primeros dígitos del código postal
            if (domicilio.Provincia == null)
            {
                // The province fallback uses the first two characters of the postal code as the
                // province code. It runs only when no population or population province was found.
                var provinciaDomicilio = Provincias.Where(x => x.Codigo == domicilio.CodigoPostal.ToString().Substring(0, 2)).FirstOrDefault();
                if (provinciaDomicilio != null)
                {
                    domicilio.WithProvincia(provinciaDomicilio);
                }
            }

            // Comprobamos que el código vía exista.
            if (row.Table.Columns.Contains("TipoVia"))
            {
                // An unknown TipoVia code assigns null, because WithTipoVia receives the
                // FirstOrDefault result.
                TipoVia viaSelected = TipoVias.Where(x => x.Codigo == row.Field<string>("TipoVia")).FirstOrDefault();
                domicilio.WithTipoVia(viaSelected);
            }

            // These optional address parts become null when their column is absent.
            domicilio.NombreVia = row.Table.Columns.Contains("NombreVia") ? row.Field<string>("NombreVia") : null;
            domicilio.Numero = row.Table.Columns.Contains("NumeroDom") ? row.Field<string>("NumeroDom") : null;
            domicilio.Escalera = row.Table.Columns.Contains("Escalera") ? row.Field<string>("Escalera") : null;
            domicilio.Piso = row.Table.Columns.Contains("Piso") ? row.Field<string>("Piso") : null;
            domicilio.Puerta = row.Table.Columns.Contains("Pta") ? row.Field<string>("Pta") : null;
            // The same Telefono column fills both Movil and Telefono. Telefono and Email are read
            // without a column check.
            domicilio.Movil = row.Field<string>("Telefono").Safe().Trim();
            domicilio.Telefono = row.Field<string>("Telefono").Safe().Trim();
            domicilio.Email = row.Field<string>("Email").Safe().Trim();
            ficha.DatosIdentificacion.Domicilio = domicilio;
        }

        /// <summary>
        /// Metodo que coge los datos del contrato del excel
        /// </summary>
        /// <param name="ficha"></param>
        /// <param name="row"></param>
        private void DatosContrato(Ficha ficha, DataRow row)
        {
            // The contract and the part-time coefficient are set first, because
            // RellenarDiasHorasMeses later reads CoeficienteTiempoParcial.
            SetContratoFicha(ficha, row);
            CoeficienteTiempoParcial(ficha, row);

            DateTime fechaAlta = row.Field<string>("FechaAlta").ToDateTime();
            ficha.WithFechaAlta(fechaAlta);
            // The start date also serves as the seniority date. It is replaced below only when
            // FechaAntiguedad parses to a value.
            ficha.WithFechaAntiguedad(fechaAlta);

            DateTime? fechaBaja = row.Field<string>("FechaBaja").ToDateTimeNullable();
            if (fechaBaja.HasValue)
                ficha.DatosContrato.FechaBaja = fechaBaja;

            DateTime? fechaAntiguedad = row.Field<string>("FechaAntiguedad").ToDateTimeNullable();
            if (fechaAntiguedad.HasValue)
                ficha.DatosContrato.FechaAntiguedad = fechaAntiguedad;

            // These steps run after the dates. RellenarDiasHorasMeses runs last, because it relies
            // on the category and the coefficient already being set.
            GrupoTarifa(ficha, row);
            MinusvaliaTrabajador(ficha, row);
            CotizacionAgrario(ficha, row);
            NivelFormativo(ficha, row);
            RellenarDiasHorasMeses(ficha, row);
        }

        /// <summary>
        /// Each numeric column changes the contract only when it parses to a non-zero integer,
        /// except that a parsed 0 for days or hours triggers the category fallback. Empty or
        /// non-numeric text leaves values untouched. At the end, the habitual working day is loaded
        /// from the category, and that also runs when the category is null.
        /// </summary>
        private void RellenarDiasHorasMeses(Ficha ficha, DataRow row)
        {
            //----------Meses duración contrato
            if (row.Table.Columns.Contains("MesesDuracionContrato"))
            {
                var mesesString = row.Field<string>("MesesDuracionContrato").Safe().Trim().ToUpper();
                int meses = 0;
                if (int.TryParse(mesesString, out meses))
                {
                    if (meses != 0)
                    {
                        ficha.DatosContrato.DuracionContratoMeses = meses;
                    }
                }
            }

            //-------------Dias duración contrato
            if (row.Table.Columns.Contains("DiasDuracionContrato"))
            {
                var diasString = row.Field<string>("DiasDuracionContrato").Safe().Trim().ToUpper();
                int dias = 0;
                if (int.TryParse(diasString, out dias))
                {
                    if (dias != 0)
                    {
                        ficha.DatosContrato.DuracionContratoDias = dias;
                    }
                }
            }

            //-------Días trabajo semana: si no tenemos días, cogemos los de la categoría
            if (row.Table.Columns.Contains("DiasTrabajoSemana"))
            {
                // "0" falls back to the category's DiasTrabajo. An empty or non-numeric value does
                // not, because TryParse fails.
                var diasString = row.Field<string>("DiasTrabajoSemana").Safe().Trim().ToUpper();
                int dias = 0;
                if (int.TryParse(diasString, out dias))
                {
                    if (dias != 0)
                    {
                        ficha.DatosContrato.DiasTrabajoSemana = dias;
                    }
                    else
                    {
                        if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                            ficha.DatosContrato.DiasTrabajoSemana = ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo;
                    }

                }
            }

            //--------Horas trabajo semana: si no tenemos horas, cogemos las horas de la categoría aplicando el coeficiente de tiempo parcial (en tantos por mil)
            if (row.Table.Columns.Contains("HorasTrabajoSemana"))
            {
                // A parsed 0 derives hours from the category. With 5 days, HorasTrabajo 8 and a
                // coefficient of 500 (per thousand), the result is 5*8*500/1000 = 20 hours, and
                // PorcentajeReduccionSalarios becomes 50. A null or 0 coefficient counts as 1000,
                // which gives full hours and no reduction. Hours per day are then computed as
                // weekly hours divided by days whenever days are above zero: 20/5 = 4.
                var horasString = row.Field<string>("HorasTrabajoSemana").Safe().Trim().ToUpper();
                int horas = 0;
                decimal porcentaje;
                if (int.TryParse(horasString, out horas))
                {
                    if (horas != 0)
                    {
                        ficha.DatosContrato.HorasTrabajoSemana = horas;
                    }
                    else
                    {
                        if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                        {
                            porcentaje = ficha.DatosContrato.CoeficienteTiempoParcial == null || ficha.DatosContrato.CoeficienteTiempoParcial == 0 ? 1000 : ficha.DatosContrato.CoeficienteTiempoParcial.Value;
                            ficha.DatosContrato.HorasTrabajoSemana = (ficha.DatosContrato.DiasTrabajoSemana.Safe() * ficha.DatosIdentificacion.CategoriaConvenio.HorasTrabajo * porcentaje) / 1000;
                            if (porcentaje > 0 && porcentaje < 1000)
                                ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios = porcentaje / 10;
                        }
                    }
                }

                //Horas día: a partir de horas semana y dias trabajo, si dias>0
                if (ficha.DatosContrato.DiasTrabajoSemana > 0)
                    ficha.DatosContrato.HorasTrabajoDia = ficha.DatosContrato.HorasTrabajoSemana / ficha.DatosContrato.DiasTrabajoSemana;
            }

            //---CARGA JORNADA ORDINARIA DEL CENTRO--\\
            ConvenioService.ActualizarDatosJornadaHabitualTrabajador(ficha.DatosIdentificacion.CategoriaConvenio, ficha, true, false);
        }

        private void NivelFormativo(Ficha ficha, DataRow row)
        {
            if (row.Table.Columns.Contains("NivelFormativo"))
            {
                // The level is cast straight from the parsed integer to TipoNivelFormativo. Zero,
                // empty or non-numeric text leaves the current level unchanged.
                var NivelFormativoString = row.Field<string>("NivelFormativo").Safe().Trim().ToUpper();
                if (!string.IsNullOrEmpty(NivelFormativoString))
                {
                    int NivelFormativo = 0;
                    if (int.TryParse(NivelFormativoString, out NivelFormativo))
                    {
                        if (NivelFormativo != 0)
                        {
                            TipoNivelFormativo nivel = (TipoNivelFormativo)NivelFormativo;
                            ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo = nivel;
                        }
                    }
                }
            }
        }
    }
}
