/*
 * Builds the data for the Modelo 190 and Modelo 296 annual declarations and writes the fixed-width
 * telematic text for Modelo 296. Small helpers derive per-perceptor values (person type, accrual
 * date, nature code, full name) from either a monthly IRPF accumulation or a professional invoice;
 * when both are passed, the invoice or professional value wins because it is assigned last.
 * CalcularRegistroTipo1 fills the declarant header on a DeclaracionDto, and CalcularRegistroTipo2
 * fills one perceptor record, overwriting identity fields but adding amounts with +=, so repeated
 * calls on the same record sum several sources. GetFicheroTelematicoModelo296 serializes the
 * header and then one line per record, each ending in CRLF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using FileHelpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using DevExpress.XtraReports.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using FluentValidation;
using FluentValidation.Results;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {

    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService {
               
        /// <summary>
        /// Returns "F" when only an accumulation is given; with an invoice, it uses the
        /// professional's FJ value instead. The result is an empty string when both arguments are
        /// null. The invoice branch reads factura.Profesional directly, so it expects that
        /// navigation to be loaded.
        /// </summary>
        private string GetPersonaFisicaJuridica(AcumuladoIRPF acumulado, FacturaProfesional factura) {

            string result = string.Empty;

            if (acumulado != null) result = "F";
            if (factura != null) {
                result = factura.Profesional.FJ;
                // Fallback for professionals with no stored FJ: the type is derived from the
                // NIF/CIF through the GetPersonaFisicaJuridica string extension.
                if (string.IsNullOrEmpty(result)) { result = factura.Profesional.NifCif.GetPersonaFisicaJuridica(); }
            }

            return result;

        }

        /// <summary>
        /// For an accumulation the accrual date is EndOfMonth applied to day 1 of its Anyo/Mes, so
        /// Anyo 2023 and Mes 2 start from 1 February 2023. An invoice overrides this with its
        /// FechaLiquidacion, and null comes back when neither is given.
        /// </summary>
        private DateTime? GetFechaDevengo(AcumuladoIRPF acumulado, FacturaProfesional factura) {

            DateTime? fechaDevengo = null;

            if (acumulado != null) fechaDevengo = new DateTime(acumulado.Anyo, acumulado.Mes, 1).EndOfMonth();
            if (factura != null) fechaDevengo = factura.FechaLiquidacion;

            return fechaDevengo;

        }

        /// <summary>
        /// Maps the nature to a one-letter code. Only EnEspecie gives "E"; Dineraria and any other
        /// enum value fall through to the initial "D".
        /// </summary>
        private string GetNaturaleza(NaturalezaEnum naturaleza) {

            string result = "D";

            if (naturaleza == NaturalezaEnum.Dineraria) result = "D";
            else if (naturaleza == NaturalezaEnum.EnEspecie) result = "E";

            return result;
        }

        /// <summary>
        /// Produces the whole Modelo 296 file as one string: a type-1 header line built from the
        /// declaration totals, followed by a type-2 line per entry in Registros, in list order.
        /// Each field is fitted to a fixed width with SubstringPadLeftSafe or SubstringPadRightSafe
        /// and a fill character, so the column of every later field depends on the widths before
        /// it. When declaracion is null the method returns an empty string.
        /// </summary>
        private string GetFicheroTelematicoModelo296(DeclaracionDto declaracion) {

            string ficheroTelematico = string.Empty;

            var modelo296Declarado = declaracion as Modelo296AEATDto;

            // The header starts with "1296", record type 1 followed by the model number. It then
            // carries year, declarant NIF, name, support type "T", contact data, justificante, the
            // C/S flags for complementary or substitutive filing, and the totals. Before
            // TotalBaseRetenciones there is a sign position holding "N" when the base is negative
            // and a space otherwise. Blank filler blocks of 201, 88 and 13 spaces keep the
            // representative NIF and the line end at their fixed columns.
            if (declaracion != null) {

                // Página individual de la declaración principal
                var registroPrincipal = "1296" + modelo296Declarado.Ejercicio.ToString().SubstringPadLeftSafe(4, '0')
                                           + modelo296Declarado.NifCif.Safe().SubstringPadLeftSafe(9, '0')
                                           + modelo296Declarado.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40, ' ')
                                           + "T" // Tipo de soporte
                                           + modelo296Declarado.TelefonoPersonaContacto.Safe().SubstringPadRightSafe(9, '0')
                                           + modelo296Declarado.NombrePersonaContacto.Safe().Trim().SubstringPadRightSafe(40, ' ')
                                           + modelo296Declarado.Justificante.Safe().SubstringPadRightSafe(13, ' ')
                                           + (modelo296Declarado.Complementaria ? "C" : " ")
                                           + (modelo296Declarado.Sustitutiva ? "S" : " ")
                                           + modelo296Declarado.JustificanteDeclaracionAnterior.Safe().SubstringPadLeftSafe(13, '0')
                                           + modelo296Declarado.TotalPerceptores.ToString().SubstringPadLeftSafe(9, '0')
                                           + (modelo296Declarado.TotalBaseRetenciones < 0 ? "N" : " ")
                                           + modelo296Declarado.TotalBaseRetenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(14, '0')
                                           + modelo296Declarado.TotalRetenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0')
                                           + modelo296Declarado.TotalRetencionesIngresados.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0')
                                           + string.Empty.SubstringPadRightSafe(201, ' ')
                                           + modelo296Declarado.NifCifRepresentante.Safe().SubstringPadLeftSafe(9, ' ')
                                           + string.Empty.SubstringPadRightSafe(88, ' ')
                                           + string.Empty.SubstringPadRightSafe(13, ' ')
                                           + "\r\n";


                // Perceptor lines are collected first and appended after the header at the end, so
                // the header is always the first line of the output.
                IList<string> perceptores = new List<string>();
                // Página individual por cada registro o perceptor
                foreach (var registro in modelo296Declarado.Registros) {

                    var registroPerceptor = new StringBuilder();
                    // Record type 2. The model number, year and declarant NIF are repeated on
                    // every perceptor line, so each line identifies its declaration on its own.
                    registroPerceptor.Append("2"); // Identificador de registro 

                    // De & Agencia Tributaria. Grupo: Datos Identificativos de la Declaración
                    registroPerceptor.Append("296");
                    registroPerceptor.Append(modelo296Declarado.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));
                    registroPerceptor.Append(modelo296Declarado.NifCif.Safe().SubstringPadLeftSafe(9, '0'));

                    // De & Agencia Tributaria. Grupo: Datos Identificativos del Perceptor 
                    registroPerceptor.Append(registro.NIF.Safe().SubstringPadLeftSafe(9, '0'));
                    // The representative NIF is space-filled, while the perceptor NIF just above
                    // is zero-filled.
                    registroPerceptor.Append(registro.NifRepresentante.Safe().SubstringPadLeftSafe(9, ' '));
                    registroPerceptor.Append(registro.FisicaJuridica.Safe().SubstringPadRightSafe(1, ' '));
                    registroPerceptor.Append(registro.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40, ' '));

                    // De & Agencia Tributaria. Grupo: Datos Identificativos del Perceptor 
                    registroPerceptor.Append(string.Empty.SubstringPadRightSafe(14, ' '));
                    // Dates go through ValorAEAT, which takes the nullable date, so an empty
                    // accrual date still produces this field.
                    registroPerceptor.Append(registro.FechaDevengo.ValorAEAT());
                    registroPerceptor.Append(registro.Naturaleza.Safe().SubstringPadRightSafe(1, ' '));

                    // De & Agencia Tributaria. Grupo: Percepciones y Retenciones
                    registroPerceptor.Append(registro.Clave.Safe().SubstringPadLeftSafe(2, '0'));
                    registroPerceptor.Append(registro.Subclave.Safe().SubstringPadLeftSafe(2, '0'));
                    // Sign position for the perception: "N" for a negative amount, otherwise a
                    // space, followed by the 12-position amount.
                    registroPerceptor.Append(registro.Percepcion <0 ? "N" : " ");
                    registroPerceptor.Append(registro.Percepcion.ObtenerValorDeDecimal().SubstringPadLeftSafe(12, '0'));
                    // The IRPF percentage occupies four positions, zero-filled on the left.
                    registroPerceptor.Append(registro.PorcentajeIRPF.ObtenerValorDeDecimal().SubstringPadLeftSafe(4, '0'));
                    registroPerceptor.Append(registro.Retenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registroPerceptor.Append(registro.Mediador.Safe().SubstringPadRightSafe(1));
                    // Codigo, and Pago below, are appended without padding, so their values must
                    // already have the exact field width; any other length shifts every later
                    // field on the line.
                    registroPerceptor.Append(registro.Codigo.Safe());
                    registroPerceptor.Append(registro.CodigoEmisor.Safe().SubstringPadRightSafe(12));

                    // De & Agencia Tributaria. Grupo: Datos del Pago
                    registroPerceptor.Append(registro.Pago.Safe());
                    registroPerceptor.Append(registro.TipoCodigo.Safe().SubstringPadRightSafe(1));
                    registroPerceptor.Append(registro.CodigoCuentaValores.Safe().SubstringPadRightSafe(20));
                    registroPerceptor.Append(registro.Pendiente.Safe().SubstringPadRightSafe(1));

                    // De & Agencia Tributaria. Grupo: Datos del Prestamo
                    registroPerceptor.Append(registro.EjercicioDevengo.Safe().ToString().SubstringPadLeftSafe(4, '0'));
                    registroPerceptor.Append(registro.FechaInicioPrestamo.ValorAEAT());
                    registroPerceptor.Append(registro.FechaVencimientoPrestamo.ValorAEAT());
                    registroPerceptor.Append(registro.RemuneracionPrestamista.ObtenerValorDeDecimal().SubstringPadLeftSafe(12, '0'));
                    registroPerceptor.Append(registro.Compensaciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(12, '0'));
                    registroPerceptor.Append(registro.Garantias.ObtenerValorDeDecimal().SubstringPadLeftSafe(12, '0'));

                    // De & Agencia Tributaria. Grupo: Informacion del Perceptor
                    registroPerceptor.Append(registro.Domicilio.Safe().SubstringPadRightSafe(50));
                    registroPerceptor.Append(registro.ComplementoDomicilio.Safe().SubstringPadRightSafe(40));
                    registroPerceptor.Append(registro.Poblacion.Safe().SubstringPadRightSafe(30));
                    registroPerceptor.Append(registro.Provincia.Safe().SubstringPadRightSafe(30));
                    registroPerceptor.Append(registro.CodigoPostal.Safe().SubstringPadRightSafe(10));
                    registroPerceptor.Append(registro.CodigoPais.Safe().SubstringPadRightSafe(2));
                    // Filler of 44 blank positions between the country code and the
                    // residence-country NIF.
                    registroPerceptor.Append(string.Empty.SubstringPadRightSafe(44, ' '));
                    registroPerceptor.Append(registro.NifPaisResidencia.Safe().SubstringPadLeftSafe(20, '0'));
                    registroPerceptor.Append(registro.FechaNacimiento.ValorAEAT());
                    registroPerceptor.Append(registro.CiudadNacimiento.Safe().SubstringPadRightSafe(35));
                    registroPerceptor.Append(registro.CodigoPaisNacimiento.Safe().SubstringPadRightSafe(2));
                    registroPerceptor.Append(registro.PaisResidenciaFiscal.Safe().SubstringPadRightSafe(2));
                    registroPerceptor.Append(string.Empty.SubstringPadRightSafe(1, ' '));
                    // Each perceptor line ends in CRLF, the same terminator as the header.
                    registroPerceptor.Append("\r\n");

                    perceptores.Add(registroPerceptor.ToString());


                }

                // Se compila todo el texto
                var result = new StringBuilder();
                // Header first, then perceptor lines in the same order as Registros.
                result.Append(registroPrincipal);
                foreach (var item in perceptores) result.Append(item);
                ficheroTelematico = result.ToString();
            }


            // The result is an empty string when no declaration was passed.
            return ficheroTelematico;

        }

        /// <summary>
        /// Loads the stored annual model of the given entity type for one company NIF/CIF and year
        /// and projects it to the DTO type through TypeAdapter. The first match is taken, with no
        /// ordering, so if duplicates exist for the same pair, which one is returned is not fixed.
        /// The result is null when the company has no model stored for that year.
        /// </summary>
        public TDto GetModelo190Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio)
            where TDto : Modelo190Dto, new()
            where TEntity : Modelo190, new() {

            TDto result = null;

            // El modelo resulta de la declaración que está obligado a crear cada empresa
            // Si no la hay creada no es posible obtener su modelo asociado
            var modeloAnual = RepositoryFactory.GetAll<TEntity>().Where(x => x.NifCif == nifCifEmpresa && x.Ejercicio == ejercicio).FirstOrDefault();
            if (modeloAnual != null) {
                result = modeloAnual.ProjectedAs<TDto>(TypeAdapter);
            }
            return result;
        }

        /// <summary>
        /// Fills the declarant (type 1) data shared by both models: year, NIF, names, contact
        /// person and justificante. It also always marks the declaration as neither complementary
        /// nor substitutive.
        /// </summary>
        private void CalcularRegistroTipo1(int ejercicio, DeclaracionDto modeloAnual, EmpresaLaboralDto empresaLaboral) {

            modeloAnual.Ejercicio = ejercicio;
            modeloAnual.NifCif = empresaLaboral.Empresa.NifCif;

            string nombre;
            string apellidos = string.Empty;
            // Name and surnames come back through out parameters from
            // GetNombreApellidosParaModelos, which takes the company NIF together with the labour
            // company.
            GetNombreApellidosParaModelos(empresaLaboral.Empresa.NifCif, empresaLaboral, out nombre, out apellidos);
            modeloAnual.Nombre = nombre.Safe().Trim();
            modeloAnual.Apellidos = apellidos.Safe().Trim();
            // Full name is surnames first: apellidos "X Y" and nombre "Z" give "X Y Z"; with empty
            // surnames, the outer Trim drops the leading space and leaves "Z".
            modeloAnual.NombreCompleto = (apellidos.Safe().Trim() + " " + nombre.Safe().Trim()).Trim();
            // The contact phone is the main-centre representative's mobile, but only when a
            // representative exists, has a mobile and has FirmaIrpf set. In every other case it is
            // an empty string.
            modeloAnual.TelefonoPersonaContacto = (empresaLaboral.Representante_MainCentro != null && !string.IsNullOrEmpty(empresaLaboral.Representante_MainCentro.Movil) && empresaLaboral.Representante_MainCentro.FirmaIrpf ? empresaLaboral.Representante_MainCentro.Movil : string.Empty).Trim();
            
            // The contact name is built as "Apellido SegundoApellido Nombre", with commas removed.
            // Without a signing representative, NombrePersonaContacto is not assigned and keeps
            // whatever value the DTO already had.
            if (empresaLaboral.Representante_MainCentro != null && empresaLaboral.Representante_MainCentro.FirmaIrpf) {
                var apellido = (empresaLaboral.Representante_MainCentro.Apellido.Safe().Trim() + " " + empresaLaboral.Representante_MainCentro.SegundoApellido.Safe().Trim()).Trim();
                modeloAnual.NombrePersonaContacto = (apellido + " " + empresaLaboral.Representante_MainCentro.Nombre.Safe().Trim()).Trim();
                modeloAnual.NombrePersonaContacto = modeloAnual.NombrePersonaContacto.Safe().Replace(",", "");
            }

            // Same rule as the phone: the representative's email is used only when it exists and
            // FirmaIrpf is set.
            modeloAnual.EmailPersonaContacto = (empresaLaboral.Representante_MainCentro != null && !string.IsNullOrEmpty(empresaLaboral.Representante_MainCentro.Email) && empresaLaboral.Representante_MainCentro.FirmaIrpf ? empresaLaboral.Representante_MainCentro.Email : string.Empty).Trim();

            // Each model gets its own fixed justificante value, chosen by the runtime DTO type.
            if (modeloAnual is Modelo190Dto) modeloAnual.Justificante = "1900000000001";
            if (modeloAnual is Modelo296Dto) {
                    
                modeloAnual.Justificante = "2960000000001";

                // For Modelo 296, a representative NIF is filled only when the company is a
                // natural person, and only from a representative with FirmaIrpf set.
                if (empresaLaboral.Empresa.EsPersonaFisica)  (modeloAnual as Modelo296Dto).NifCifRepresentante = (empresaLaboral.Representante_MainCentro != null && !string.IsNullOrEmpty(empresaLaboral.Representante_MainCentro.NifCif) && empresaLaboral.Representante_MainCentro.FirmaIrpf ? empresaLaboral.Representante_MainCentro.NifCif : string.Empty).Trim();
            }
            // Both flags are reset here, so any complementary or substitutive marking has to be
            // applied after this method runs.
            modeloAnual.Complementaria = false;
            modeloAnual.Sustitutiva = false;

        }

        /// <summary>
        /// Fills one perceptor (type 2) record from an accumulation or an invoice, using the clave
        /// and subclave chosen by the caller. Identity fields are overwritten on each call, while
        /// amounts are added, so one record can combine several sources.
        /// </summary>
        private void CalcularRegistroTipo2(int ejercicio, RegistroModeloDto registro, AcumuladoIRPF acumulado, FacturaProfesional factura, Ficha ficha, OrigenRegistro origen, Profesional profesional, string clave, string subclave) {

            // Datos de la persona o perceptor declarado
            registro.NombreCompleto = GetNombreCompletoPerceptor(acumulado, profesional);
            registro.Clave = clave;
            registro.Subclave = subclave;
            registro.NIF = GetNIFPerceptor(acumulado, factura);
            registro.NifRepresentante = GetNIFRepresentanteLegal(ejercicio, acumulado, factura, ficha, profesional);
            registro.CodigoProvincia = GetCodigoProvincial(acumulado, factura, ficha, profesional);

            // Percepciones y retenciones de importe
            registro.Percepcion += GetPercepcionIntegra(acumulado, factura, origen);
            // Amounts use +=, so the record's totals must start at zero, and calling twice with
            // the same source counts it twice.
            registro.Retenciones += GetRetencionesPracticadas(acumulado, factura, origen);
            registro.Valoracion += GetValoracion(acumulado, factura, origen);
            registro.IngresoACuenta += GetIngresoACuenta(acumulado, factura, origen);
            registro.IngresoACuentaRepercutido += GetIngresoACuentaRepercutidos(acumulado, factura, origen);

            // Percepciones en situación de ILT
            registro.ILTPercepcion += GetILTPercepcionesDinerarias(acumulado, ficha, factura, origen);
            // ILT amounts are accumulated the same way and also take the worker's Ficha, which the
            // plain percepción getters above do not receive.
            registro.ILTRetenciones += GetILTRetencionesDinerarias(acumulado, ficha, factura, origen);
            registro.ILTValoracion += GetILTValoracionPercepcionesEnEspecie(acumulado, ficha, factura, origen);
            registro.ILTIngresoACuenta += GetILTIngresosACuenta(acumulado, ficha, factura, origen);
            registro.ILTIngresoACuentaRepercutido += GetILTIngresosACuentaRepercutidos(acumulado, ficha, factura, origen);

            // Ejercicio de devengo
            // Por defecto, el mismo del datasource de control, salvo que sea una declaración complementaria/sustitutiva (origen=3)
            registro.EjercicioDevengo = GetEjercicioDevengo(ejercicio, acumulado, origen);

            // Salario en Ceuta o Melilla
            registro.CeutaOMelilla = GetCeutaOMelilla(acumulado, factura, ficha);

            /// Datos del préstamo
            /// Por el momento no se han declarado

            /// Datos adicionales
            /// En función de la Clave se obtiene la información

            if (acumulado != null && origen!=OrigenRegistro.DeclaracionComplementariaSustitutiva
                && (clave == "A"
                    || (clave == "B" && (subclave == "01" || subclave == "03"))
                    || clave == "C"
                    || (clave == "E" && (subclave == "01" || subclave == "02")))) {

                //21/04/2024  De & Agencia Tributaria
                //* Ceuta y Melilla. En una declaración son tributación conjunta o no, no se emplean los siguientes campos
                //  Campo Valoración -Prestaciones por desempleo, pensiones, rentas ganadas en Ceuta o Melilla
                //  Campo Valoración - IRPF satisfecho en Ceuta o Melilla
                //  Campo Valoración - Valoración de Rentas en Especie en Ceuta o Melilla
                //  Campo Perceptor - Perceptor residente en Ceuta o Melilla
                //* Para realizar una declaración conjunta, el campo NIF del perceptor / Nº identificación es obligatorio 
                //  sólo si el perceptor reside en Ceuta o Melilla
                //  indicados con las claves A, B, 01, Subclave 03 (Prestaciones por Desempleo),
                //  A, C, o E, Subclave 01 o 02 (Prestación por Situación Protección por Cuidado de menor con cancer grave)

                //23/04/2024  De & Agencia Tributaria
                //* Datos adicionales para las percepciones que se consignan en el registro girado 
                //  a perceptores residentes en Ceuta o Melilla. Determinados importes resultantes de rendimientos consignados 
                //  anteriormente en el campo Valoración Percepción (posición 73-85), los cuales deben reflejarse en los campos 
                //  sustitutivos que se indican a continuación:
                //  - Prestaciones por desempleo, pensiones, …
                //  - Rentas en especie
                //  - IRPF Satisfecho o repercutido en Ceuta o Melilla
                GetDatosAdicionales(registro, acumulado, ficha, origen, ejercicio);
            }

        }

        /// <summary>
        /// The name comes from the worker of the accumulation via GetApellidosNombre; a
        /// professional, when given, overrides it with its trimmed Nombre. Both null gives an empty
        /// string.
        /// </summary>
        private string GetNombreCompletoPerceptor(AcumuladoIRPF acumulado, Profesional profesional) {

            string nombreCompleto = string.Empty;

            if (acumulado != null) {
                nombreCompleto = acumulado.Trabajador.GetApellidosNombre();
            }

            if (profesional != null) {
                nombreCompleto = profesional.Nombre.Safe().Trim();
            }

            // Commas are removed and each double space becomes one in a single pass: "A,  B"
            // becomes "A B", but three spaces "A   B" only shrink to "A  B".
            nombreCompleto = nombreCompleto.Safe().Replace(",", "").Replace("  ", " ");

            // The final Trim removes spaces left at the ends after the replacements.
            return nombreCompleto.Trim();
  
        }
    }
}
