/*
 * Supplies a fixed lookup of economic concept codes used in the Siltra contribution document,
 * mapping each code string to its Spanish description. The method builds the table from a
 * collection initializer and keeps no state between calls, so each call is independent of any
 * other.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Helpers
{
    /// <summary>
    /// Has no fields or constructor logic, so any fresh instance serves equally well; creating one
    /// per lookup costs only the dictionary allocation in the method.
    /// </summary>
    public class SiltraHelper
    {
        /// <summary>
        /// Diccionario de conceptos económicos del documento de cotización completado en la migración a sistemas de red (SiltraAsesorDeskNet).
        /// </summary>
        /// <returns>Lista en el formato Clave, Descripción</returns>
        public Dictionary<string, string> ConceptosEconomicosCotizacion()
        {
            // A new dictionary is built on every call, so a caller that adds or removes entries
            // changes only its own copy, and repeated calls repeat the allocation of every entry.
            // The initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException when the method runs. Keys are unpadded strings: looking up "1"
            // finds the part-time hours entry, while "01" does not. The indexer throws
            // KeyNotFoundException for any absent code, so TryGetValue is the way to probe codes
            // that may not be listed. Enumeration order of a Dictionary is not guaranteed to
            // follow the order written here.
            return new Dictionary<string, string>()
            {
                { "1", "Número de horas Contrato Tiempo Parcial o Reducción de Jornada. El máximo es de 8 por dia." },
                { "2", "Numero de horas complementarias." },
                { "3", "Numero de horas de formación teórica presencial." },
                { "4", "Número de horas formación teórica a distancia." },
                { "5", "Coeficiente Tiempo Parcial en Situacion de ERE. Debe consignarse el coeficiente de jornada no afectado por el ERE." },
                { "6", "Número de horas de tutoría." },
                { "51", "Modalidad de salario. Solo se informa en grupos de cotización diarios (GC del 08 al 11) • No aplica para régimen 0163 • Posibles valores:M, para modalidad mensual." },
                { "200", "Cot. Empr. Cuota de otras cotizaciones" },
                { "300", "Percepciones" },
                { "500", "Contingencias comunes" },
                { "501", "Horas extras fuerza mayor" },
                { "502", "Otras horas extras" },
                { "503", "Aportación servicios comunes" },
                { "509", "Conting. Com. Cotiz. Empresarial" },
                { "524", "Asistencia sanitaria concertada" },
                { "528", "O. I. Cotización adicional ex-munpal" },
                { "531", "Incremento coti. contrato temp. menor 7 di" },
                { "535", "Cont. Com. Maternidad T. parcial" },
                { "536", "Cont. Com. Exp. Reg. Empleo T. parcial" },
                { "537", "Horas complementarias" },
                { "551", "Deducción contingencias excluidas" },
                { "552", "Deducción colaboración voluntaria" },
                { "563", "Compensación it enfermedad comun" },
                { "571", "Reducciónes a cargo de la tgss" },
                { "580", "Reducción registro canario" },
                { "586", "Reducciónes sea a cargo tgss" },
                { "587", "Cotización adicional coef. red. edad jubil." },
                { "588", "Cot. adic. coef. redu. edad jubil. matern.tp" },
                { "589", "Cot. adic. coef. redu. edad jubil. reg. empleo tp" },
                { "594", "Cotización especial solidaridad" },
                { "595", "Coti.especial solidaridad maternidad tp" },
                { "596", "Cotización especial solidaridad ERE tp" },
                { "598", "Líquido contingencias comunes" },
                { "601", "It de accidentes de trabajo" },
                { "603", "Cuota it de at y ep de situaciones espec" },
                { "611", "Ims de accidentes de trabajo" },
                { "613", "Cuota ims de at y ep de situaciones espe" },
                { "634", "Ims de at maternidad parcial" },
                { "635", "It de at maternidad parcial" },
                { "636", "It de at regulacion de empleo parcial" },
                { "637", "Ims de at regulacion de empleo parcial" },
                { "663", "Comp.it por accidente de trabajo" },
                { "698", "Líquido de accidentes de trabajo" },
                { "700", "Otras cotizaciones" },
                { "701", "Cuotas por desempleo" },
                { "702", "Cuotas por FOGASA" },
                { "703", "Cuotas por formacion profesional" },
                { "705", "Cuota desempleo cotizacion empresarial" },
                { "706", "Cuota FOGASA cotizacion empresarial" },
                { "707", "Cuota formacion profesional cotiz.empres" },
                { "708", "Desempleo maternidad tiempo parcial" },
                { "709", "FOGASA maternidad tiempo parcial" },
                { "710", "Form. profes. maternidad tiempo parcial" },
                { "711", "Desempleo ERE tiempo parcial" },
                { "712", "FOGASA ERE tiempo parcial" },
                { "713", "Form. profes. ERE tiempo parcial" },
                { "735", "Formación teórica presencial" },
                { "736", "Formación teórica a distancia" },
                { "737", "Bonificación tutoría" },
                { "760", "Bonif. y subvenc. con cargo al INEM" },
                { "763", "Bonificacion formacion continua" },
                { "764", "Bonific. investig. desarr. innova. tecn." },
                { "765", "Reducciónes sea en it a cargo del spee" },
                { "766", "Bonificación garantía juvenil" },
                { "767", "Bonificación garantía juvenil – excedente trabajador" },
                { "798", "Líquido de otras cotizaciones" },
                { "800", "Recargo de mora" },
                { "998", "Líquido de totales" }
            };
        }
    }
}
