/*
 * Plain classes whose public string properties carry a worker's data, with text rendering for
 * display. `extra` is the root: it holds an `AltaType` block, an array of `TABLA` objects with up
 * to ten `REGISTRO` slots each, and a list of flat `TablaRegistro` rows. `GetDatosAlta` hands off
 * to `AltaType.ToString`. `GetRegistrosTabla` walks the `TABLA` array and each filled `REGISTRO`
 * slot in order, appending a headed block built by `REGISTRO.ToString`. The methods only read
 * properties and keep no state of their own, so they can be called in any order after the
 * properties are filled.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata
{
    /// <summary>
    /// Root object for one worker. Its two rendering methods read only `ALTA` and `TABLA`, and each
    /// returns an empty string when the property it reads is null.
    /// </summary>
    public class extra
    {
        public string facturable { get; set; }
        public string DNITRABA { get; set; }
        public AltaType ALTA { get; set; }
        /// <summary>
        /// Each element is a fixed set of ten `REGISTRO` slots, and `GetRegistrosTabla` renders
        /// this array. The name differs from `tabla` below only by case, which C# treats as a
        /// separate member.
        /// </summary>
        public TABLA[] TABLA { get; set; }
        /// <summary>
        /// Flat rows of string fields, separate from the `TABLA` array above. Neither rendering
        /// method in this class reads this list.
        /// </summary>
        public List<TablaRegistro> tabla { get; set; }

        /// <summary>
        /// Returns the multi-line text from `AltaType.ToString`, or an empty string when `ALTA` is
        /// null. The caller therefore never gets null from this method.
        /// </summary>
        public string GetDatosAlta()
        {
            string tmp = string.Empty;
            if (ALTA!=null)
            {
                tmp = ALTA.ToString();
            }
            return tmp;
        }
        /// <summary>
        /// Builds one string by scanning every table in array order and, within it, slots 1 to 10
        /// in fixed order. Each non-null slot adds a header line, the record's own text and one
        /// more newline. For a table with only `REGISTRO_1` and `REGISTRO_3` set, the result is
        /// "REGISTRO 1", the first record's lines, a blank line, then "REGISTRO 3", its lines and a
        /// blank line. Empty slots leave no trace in the output.
        /// </summary>
        public string GetRegistrosTabla()
        {
            string tmp = string.Empty;
            // A null array gives an empty string. Elements are dereferenced directly, though, so
            // every element inside a non-null array must itself be non-null.
            if (this.TABLA!=null)
            {
                // Several tables are concatenated with no separator or table number between them.
                // If two tables each fill slot 1, "REGISTRO 1" appears twice and the reader cannot
                // tell which table a block came from.
                foreach (var table in this.TABLA)
                {
                    if (table.REGISTRO_1!=null)
                    {
                        // The header goes on its own line ahead of the record. `REGISTRO.ToString`
                        // already ends with a newline, so the extra newline added after it leaves
                        // a blank line between blocks.
                        tmp = tmp + "REGISTRO 1" + System.Environment.NewLine;
                        tmp += table.REGISTRO_1.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_2 != null)
                    {
                         tmp = tmp + "REGISTRO 2" + System.Environment.NewLine;
                         tmp += table.REGISTRO_2.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_3 != null)
                    {
                         tmp = tmp + "REGISTRO 3" + System.Environment.NewLine;
                         tmp += table.REGISTRO_3.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_4 != null)
                    {
                         tmp = tmp + "REGISTRO 4" + System.Environment.NewLine;
                         tmp += table.REGISTRO_4.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_5 != null)
                    {
                         tmp = tmp + "REGISTRO 5" + System.Environment.NewLine;
                         tmp += table.REGISTRO_5.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_6 != null)
                    {
                         tmp = tmp + "REGISTRO 6" + System.Environment.NewLine;
                         tmp += table.REGISTRO_6.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_7 != null)
                    {
                         tmp = tmp + "REGISTRO 7" + System.Environment.NewLine;
                         tmp += table.REGISTRO_7.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_8 != null)
                    {
                         tmp = tmp + "REGISTRO 8" + System.Environment.NewLine;
                         tmp += table.REGISTRO_8.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_9 != null)
                    {
                         tmp = tmp + "REGISTRO 9" + System.Environment.NewLine;
                         tmp += table.REGISTRO_9.ToString();
                         tmp += System.Environment.NewLine;
                    }
                    if (table.REGISTRO_10 != null)
                    {
                         tmp = tmp + "REGISTRO 10" + System.Environment.NewLine;
                         tmp += table.REGISTRO_10.ToString();
                         tmp += System.Environment.NewLine;
                    }
                }
            }
            return tmp;
        }
        /// <summary>
        /// Row type for the `tabla` list. Every field is an unparsed string, so any date or numeric
        /// meaning is up to the code that fills or reads it.
        /// </summary>
        public class TablaRegistro
        {
            public string f_r_alta { get; set; }
            public string f_r_baja { get; set; }
            public string tcon { get; set; }
            public string coef { get; set; }
            public string desem { get; set; }
            public string mrein { get; set; }
            public string esoc { get; set; }
            public string rlce { get; set; }
            public string col { get; set; }
            public string treg { get; set; }
        }
    }
   
    /// <summary>
    /// Holds the `ALTA` block of `extra` as raw strings. Nothing here parses or validates values,
    /// so dates, codes and coefficients stay exactly as received.
    /// </summary>
    public class AltaType
    {
        public string grupo_tarifa { get; set; }
        public string ocupacion {get;set;}
        public string contrato { get; set; }
        public string coeficiente { get; set; }
        public string cotizacion_mensual { get; set; }
        public string colectivo_trabajador { get; set; }
        public string rlce { get; set; }
        public string condicion_desempleado { get; set; }
        public string modalidad_cotizacion { get; set; }
        public string mujer_subrepresentada { get; set; }
        public string incapacidad_readmitido { get; set; }
        public string excusion_social_victima { get; set; }
        public string trabajador_autonomo { get; set; }
        public string relevo { get; set; }
        public string renta_activa_insercion { get; set; }
        public string causa_sustitucion { get; set; }
        public string afiliado_susitucion { get; set; }
        public string parto_ult_24_meses { get; set; }
        public string fic_especifico { get; set; }
        public string fecha_inicio_contrato { get; set; }
        public string vinculo_familiar { get; set; }
        public string tipo_inactividad { get; set; }
        public string mujer_reincorporada { get; set; }
        public string cambio_puesto_trabajo { get; set; }
        public string tipo_cesion { get; set; }
        public string cesion_ccc { get; set; }
        public string nss_cesion { get; set; }
        public string excedente_sector_industrial { get; set; }
        public string perdida_beneficios { get; set; }
        public string ind_trabajador_empresa { get; set; }
        public string reduccion_jornada { get; set; }
        public string ctp_inicial { get; set; }
        public string beneficios { get; set; }
        public string fomento_empleo_agrario { get; set; }

        public string grado_minusvalia { get; set; }
        public string edad_jubilacion { get; set; }
        public string sitema_especial { get; set; }
        public string coef_sistema_especial { get; set; }

        public string excluidos_desempleo { get; set; }

        public string convenio_colectivo { get; set; }

        /// <summary>
        /// Emits one "label:value" line per property in declaration order, separated by
        /// `Environment.NewLine`, with no newline after the last line. The first label has a space
        /// after its colon and the rest do not. Every value except the last goes through
        /// `StringExtensions.Safe`. `convenio_colectivo` is concatenated directly, and C# string
        /// concatenation adds nothing for a null operand. Adding a property here means inserting
        /// its line by hand at the matching position.
        /// </summary>
        public override string ToString()
        {
            return "grupo tarifa: " + StringExtensions.Safe(grupo_tarifa) + System.Environment.NewLine +
                   "ocupacion:" + StringExtensions.Safe(ocupacion) + System.Environment.NewLine +
                   "contrato:" + StringExtensions.Safe(contrato) + System.Environment.NewLine +
                   "coeficiente:" + StringExtensions.Safe(coeficiente) + System.Environment.NewLine +
                   "cotización mensual:" + StringExtensions.Safe(cotizacion_mensual) + System.Environment.NewLine +
                   "colectivo trabajador:" + StringExtensions.Safe(colectivo_trabajador) + System.Environment.NewLine +
                   "rlce:" + StringExtensions.Safe(rlce) + System.Environment.NewLine +
                   "condición desempleado:" + StringExtensions.Safe(condicion_desempleado) + System.Environment.NewLine +
                   "modalidad cotización:" + StringExtensions.Safe(modalidad_cotizacion) + System.Environment.NewLine +
                   "mujer subrepresentada:" + StringExtensions.Safe(mujer_subrepresentada) + System.Environment.NewLine +
                   "incapacidad readmitido:" + StringExtensions.Safe(incapacidad_readmitido) + System.Environment.NewLine +
                   "excusion social víctima:" + StringExtensions.Safe(excusion_social_victima) + System.Environment.NewLine +
                   "trabajador autónomo:" + StringExtensions.Safe(trabajador_autonomo) + System.Environment.NewLine +
                   "relevo:" + StringExtensions.Safe(relevo) + System.Environment.NewLine +
                   "renta activa inserción:" + StringExtensions.Safe(renta_activa_insercion) + System.Environment.NewLine +
                   "causa sustitución:" + StringExtensions.Safe(causa_sustitucion) + System.Environment.NewLine +
                   "afiliado susitución:" + StringExtensions.Safe(afiliado_susitucion) + System.Environment.NewLine +
                   "parto ult 24 meses:" + StringExtensions.Safe(parto_ult_24_meses) + System.Environment.NewLine +
                   "fic específico:" + StringExtensions.Safe(fic_especifico) + System.Environment.NewLine +
                   "fecha inicio contrato:" + StringExtensions.Safe(fecha_inicio_contrato) + System.Environment.NewLine +
                   "vínculo familiar:" + StringExtensions.Safe(vinculo_familiar) + System.Environment.NewLine +
                   "tipo inactividad:" + StringExtensions.Safe(tipo_inactividad) + System.Environment.NewLine +
                   "mujer reincorporada:" + StringExtensions.Safe(mujer_reincorporada) + System.Environment.NewLine +
                   "cambio puesto trabajo:" + StringExtensions.Safe(cambio_puesto_trabajo) + System.Environment.NewLine +
                   "tipo cesión:" + StringExtensions.Safe(tipo_cesion) + System.Environment.NewLine +
                   "cesión ccc:" + StringExtensions.Safe(cesion_ccc) + System.Environment.NewLine +
                   "nss_cesión:" + StringExtensions.Safe(nss_cesion) + System.Environment.NewLine +
                   "excedente sector industrial:" + StringExtensions.Safe(excedente_sector_industrial) + System.Environment.NewLine +
                   "pérdida beneficios:" + StringExtensions.Safe(perdida_beneficios) + System.Environment.NewLine +
                   "ind trabajador empresa:" + StringExtensions.Safe(ind_trabajador_empresa) + System.Environment.NewLine +
                   "reducción jornada:" + StringExtensions.Safe(reduccion_jornada) + System.Environment.NewLine +
                   "ctp inicial:" + StringExtensions.Safe(ctp_inicial) + System.Environment.NewLine +
                   "beneficios:" + StringExtensions.Safe(beneficios) + System.Environment.NewLine +
                   "fomento empleo agrario:" + StringExtensions.Safe(fomento_empleo_agrario) + System.Environment.NewLine +
                   "grado minusvalía:" + StringExtensions.Safe(grado_minusvalia) + System.Environment.NewLine +
                   "edad jubilación:" + StringExtensions.Safe(edad_jubilacion) + System.Environment.NewLine +
                   "sitema especial:" + StringExtensions.Safe(sitema_especial) + System.Environment.NewLine +
                   "coef sistema especial:" + StringExtensions.Safe(coef_sistema_especial) + System.Environment.NewLine +
                   "excluidos desempleo:" + StringExtensions.Safe(excluidos_desempleo) + System.Environment.NewLine +
                   "convenio colectivo:" + convenio_colectivo;
        }
    }
   
    /// <summary>
    /// Fixed slots rather than a collection. `GetRegistrosTabla` checks each slot by name, so
    /// adding or removing a slot means changing that method as well.
    /// </summary>
    public class TABLA
    {
        public REGISTRO REGISTRO_1 { get; set; }
        public REGISTRO REGISTRO_2 { get; set; }
        public REGISTRO REGISTRO_3 { get; set; }
        public REGISTRO REGISTRO_4 { get; set; }
        public REGISTRO REGISTRO_5 { get; set; }
        public REGISTRO REGISTRO_6 { get; set; }
        public REGISTRO REGISTRO_7 { get; set; }
        public REGISTRO REGISTRO_8 { get; set; }
        public REGISTRO REGISTRO_9 { get; set; }
        public REGISTRO REGISTRO_10 { get; set; }


    }
   
    /// <summary>
    /// One record of dates and identifiers kept as strings. Its text form is used by
    /// `GetRegistrosTabla`, which relies on that text ending with a newline.
    /// </summary>
    public class REGISTRO
    {
        public string FECHA_ENTRADA { get; set; }
        public string FECHA_RECEPCION { get; set; }
        public string FECHA_RECONOCIMIENTO { get; set; }
        public string CIF { get; set; }
        public string CCC { get; set; }
        public string FECHA_SUSPENSION { get; set; }
        public string ANEXADO { get; set; }
        public string ORIGEN { get; set; }

        /// <summary>
        /// Emits eight "NAME: value" lines, and unlike `AltaType.ToString` even the last line ends
        /// with `Environment.NewLine`. `ORIGEN` skips `StringExtensions.Safe` and is concatenated
        /// directly, so a null value produces just "ORIGEN: " followed by the newline.
        /// </summary>
        public override string ToString()
        {
            return "FECHA ENTRADA: " + StringExtensions.Safe(FECHA_ENTRADA) + System.Environment.NewLine +
                   "FECHA RECEPCION: " + StringExtensions.Safe(FECHA_RECEPCION) + System.Environment.NewLine +
                   "FECHA RECONOCIMIENTO: " + StringExtensions.Safe(FECHA_RECONOCIMIENTO) + System.Environment.NewLine +
                   "CIF: " + StringExtensions.Safe(CIF) + System.Environment.NewLine +
                   "CCC: " + StringExtensions.Safe(CCC) + System.Environment.NewLine +
                   "FECHA SUSPENSION: " + StringExtensions.Safe(FECHA_SUSPENSION) + System.Environment.NewLine +
                   "ANEXADO: " + StringExtensions.Safe(ANEXADO) + System.Environment.NewLine +
                   "ORIGEN: " + ORIGEN + System.Environment.NewLine;
        }
     
    }
}
