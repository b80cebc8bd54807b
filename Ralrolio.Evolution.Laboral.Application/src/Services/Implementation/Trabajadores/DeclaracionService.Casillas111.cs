using System.Collections.Generic;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Métodos Auxiliares

        /// <summary>
        /// Método auxiliar para obtener el Ingreso Repercutido de los modelos 111/216 en función de la percepción.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_IngresoRepercutidoModulo1(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            // Starts at zero so a call with two null sources, or an invoice of another key,
            // contributes nothing.
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // With a payroll accumulator this is the payroll total regardless of its income
                // key. Only the invoice side is filtered, to key "F".
                value = acumuladoNomina.GetIngresoACuentaRepercutidoTotal();
            }

            // When both sources are given, an invoice with key "F" replaces the payroll amount
            // instead of adding to it. Invoices with any other key leave the payroll figure as it
            // is.
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "F")
            {
                value = acumuladoFactura.IngresoACuentaRepercutido;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 07 del módulo 1.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private void Get_C07(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            // Each source is tested on its own by calling Get_C08 with the other argument null. A
            // payroll record that scores zero therefore never blocks the invoice's recipient from
            // being added, and the reverse also holds.
            if (acumuladoNomina != null && Get_C08(acumuladoNomina, null, clavePercepcionIrpfAcumuladoNomina) > 0)
            {
                // A recipient is added under the key only when their cash amount is strictly
                // positive. Zero or negative totals do not add to the count for that key.
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C08(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Total importes de Percepciones Dinerarias.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private decimal Get_C08(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            decimal value = 0;

            // The payroll side counts only when the caller passes the payroll income key "G". With
            // the default null key, payroll figures go into this field only if the key's Safe()
            // form compares equal to "G".
            if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() == "G")
            {
                value = acumuladoNomina.GetPercepcionesDinerariasTotalesModelo111_216();
            }

            // Invoices are accepted under keys G, H and I, while payroll only under G. If both
            // sources match, the invoice value replaces the payroll value.
            if (acumuladoFactura != null && (acumuladoFactura.ClavePercepcionIrpf.Codigo == "G" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "H" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "I"))
            {
                value = acumuladoFactura.BaseRetencion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener la Retenciones e ingresos a cuenta practicados importe.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private decimal Get_C09(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            decimal value = 0;

            // This uses the same key rule as Get_C08, so amounts and withholdings for one source
            // are always picked up or skipped together.
            if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() == "G")
            {
                value = acumuladoNomina.GetRetencionesDinerariasTotalesModelo111_216();
            }

            // The invoice branch runs last, so its withholding wins over the payroll one when both
            // apply.
            if (acumuladoFactura != null && (acumuladoFactura.ClavePercepcionIrpf.Codigo == "G" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "H" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "I"))
            {
                value = acumuladoFactura.ImporteRetencion;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 10 del módulo 1.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private void Get_C10(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            // The recipient count for in-kind income follows the same per-source test as Get_C07,
            // but it uses the in-kind amount from Get_C11. A person with both cash and in-kind
            // income can be added under both keys.
            if (acumuladoNomina != null && Get_C11(acumuladoNomina, null, clavePercepcionIrpfAcumuladoNomina) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C11(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Importe Percepciones en especie.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private decimal Get_C11(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            decimal value = 0;

            // In-kind payroll values are taken only for key "G", which matches the cash fields of
            // this section.
            if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() == "G")
            {
                value = acumuladoNomina.GetValoracionPercepcionesEnEspecieTotal();
            }

            if (acumuladoFactura != null && (acumuladoFactura.ClavePercepcionIrpf.Codigo == "G" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "H" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "I"))
            {
                value = acumuladoFactura.Valoracion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener el Ingreso a cuenta a cuenta.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="clavePercepcionIrpfAcumuladoNomina">Clave de la percepción de Nómina.</param>
        private decimal Get_C12(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            decimal value = 0;

            // The payroll side is restricted to key "G", as in the other fields of this section.
            if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() == "G")
            {
                value = value = acumuladoNomina.GetIngresoACuentaTotal();
            }

            if (acumuladoFactura != null && (acumuladoFactura.ClavePercepcionIrpf.Codigo == "G" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "H" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "I"))
            {
                value = acumuladoFactura.IngresoACuenta;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener el Ingreso Repercutido de los modelos 111/216 en función de la percepción.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_IngresoRepercutidoModulo2(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoFactura != null && (acumuladoFactura.ClavePercepcionIrpf.Codigo == "G" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "H" || acumuladoFactura.ClavePercepcionIrpf.Codigo == "I"))
            {
                value = acumuladoFactura.IngresoACuentaRepercutido;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 13 del módulo 2.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        private void Get_C13(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key)
        {
            // The test for awards counts a payroll record whenever its Premios total is positive.
            // It has no income key check, unlike section 1.
            if (acumuladoNomina != null && Get_C14(acumuladoNomina, null) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C14(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Importe de Percepciones Dinerarias.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C14(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // Safe() is used so a missing Premios total counts as zero and is not treated as
                // an error.
                value = acumuladoNomina.Premios.Safe();
            }

            // Invoices count here only for key "K" with subkey "01" or "03". Subkey "02" belongs
            // to section 4 (C20–C24), so one invoice never lands in both sections.
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && (acumuladoFactura.SubClavePercepcionIrpf.Codigo == "01" || acumuladoFactura.SubClavePercepcionIrpf.Codigo == "03"))
            {
                value = acumuladoFactura.BaseRetencion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener la Retenciones. 
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C15(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // Payroll withholdings on awards are always taken when payroll is given. A
                // matching invoice then overrides them.
                value = acumuladoNomina.RetenPremios.Safe();
            }

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && (acumuladoFactura.SubClavePercepcionIrpf.Codigo == "01" || acumuladoFactura.SubClavePercepcionIrpf.Codigo == "03"))
            {
                value = acumuladoFactura.ImporteRetencion;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 16 del módulo 2.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        private void Get_C16(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key)
        {
            // The recipient test for in-kind awards uses Get_C17. A person is added only when
            // their in-kind valuation is positive.
            if (acumuladoNomina != null && Get_C17(acumuladoNomina, null) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C17(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Importe de Percepciones en especie.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C17(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                value = acumuladoNomina.PremiosEnEspecie.Safe();
            }

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && (acumuladoFactura.SubClavePercepcionIrpf.Codigo == "01" || acumuladoFactura.SubClavePercepcionIrpf.Codigo == "03"))
            {
                value = acumuladoFactura.Valoracion;
            }
            return value;
        }

        /// <summary>
        /// Función para obtener el Ingreso a Cuenta.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C18(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // The payroll payment on account for in-kind awards comes from
                // PremiosImgresoACuentaEnEspecie, and the member name is used as it stands.
                value = acumuladoNomina.PremiosImgresoACuentaEnEspecie.Safe();
            }

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && (acumuladoFactura.SubClavePercepcionIrpf.Codigo == "01" || acumuladoFactura.SubClavePercepcionIrpf.Codigo == "03"))
            {
                value = acumuladoFactura.IngresoACuenta;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener el Ingreso Repercutido de los modelos 111/216 en función de la percepción.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_IngresoRepercutidoModulo3(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // Section 3 repercussion uses the same K/01-03 filter as C14–C18 for invoices.
                // Payroll always contributes its in-kind award repercussion.
                value = acumuladoNomina.PremiosIngresoRepercutidoEnEspecie.Safe();
            }

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && (acumuladoFactura.SubClavePercepcionIrpf.Codigo == "01" || acumuladoFactura.SubClavePercepcionIrpf.Codigo == "03"))
            {
                value = acumuladoFactura.IngresoACuentaRepercutido;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 19 del módulo 3.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        private void Get_C19(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key)
        {
            if (acumuladoNomina != null && Get_C20(acumuladoNomina, null) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C20(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Importe de Percepciones Dinerarias en premios de asistencia técnica a obras de carácter científico.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C20(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            // Section 4 is filled only from invoices with key "K" and subkey "02". The payroll
            // argument is accepted but never read, so payroll-only calls give zero.
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && acumuladoFactura.SubClavePercepcionIrpf.Codigo == "02")
            {
                value = acumuladoFactura.BaseRetencion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener la Retenciones a Cuenta.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C21(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && acumuladoFactura.SubClavePercepcionIrpf.Codigo == "02")
            {
                value = acumuladoFactura.ImporteRetencion;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 22 del módulo 4.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        private void Get_C22(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key)
        {
            // Because Get_C23 ignores payroll, the payroll branch never adds a recipient here.
            // Only invoices K/02 with a positive valuation count.
            if (acumuladoNomina != null && Get_C23(acumuladoNomina, null) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C23(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Importe de Percepciones en especie en premios de asistencia técnica a obras de carácter científico.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C23(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && acumuladoFactura.SubClavePercepcionIrpf.Codigo == "02")
            {
                value = acumuladoFactura.Valoracion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener el Entregas a cuenta.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C24(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && acumuladoFactura.SubClavePercepcionIrpf.Codigo == "02")
            {
                value = acumuladoFactura.IngresoACuenta;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener el Ingreso Repercutido de los modelos 111/216 en función de la percepción.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_IngresoRepercutidoModulo4(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "K" && acumuladoFactura.SubClavePercepcionIrpf.Codigo == "02")
            {
                value = acumuladoFactura.IngresoACuentaRepercutido;
            }

            return value;
        }

        /// <summary>
        /// Método auxiliar para obtener Campo 25 del módulo 5.
        /// </summary>
        /// <param name="dictionary">Colección para guardar los NIF/CIF de cada empresa menor a 100k para cada clave del diccionario.</param>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        /// <param name="key">Clave del diccionario.</param>
        private void Get_C25(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string key)
        {
            // Section 5 recipients are counted on the combined cash plus in-kind total from
            // Get_C26, not on the cash total alone.
            if (acumuladoNomina != null && Get_C26(acumuladoNomina, null) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif);
            }

            if (acumuladoFactura != null && Get_C26(null, acumuladoFactura) > 0)
            {
                AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif);
            }
        }

        /// <summary>
        /// Función para obtener el Total importes de Percepciones Dinerarias.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C26(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                value = acumuladoNomina.CDImagenTotal();
            }

            // Invoices count here only with key "J", which is separate from the keys of sections 1
            // to 4.
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "J")
            {
                // Cash and in-kind amounts are summed for key "J". For example, a base of 1000.00
                // and a valuation of 200.00 give 1200.00.
                value = acumuladoFactura.BaseRetencion + acumuladoFactura.Valoracion;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener la Retenciones.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_C27(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                value = acumuladoNomina.CDImagenRetencionTotal();
            }

            // For key "J" the withholding and the payment on account go together into one figure.
            // For example, 150.00 plus 30.00 gives 180.00.
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "J")
            {
                value = acumuladoFactura.ImporteRetencion + acumuladoFactura.IngresoACuenta;
            }

            return value;
        }

        /// <summary>
        /// Función para obtener el Ingreso Repercutido de los modelos 111/216.
        /// </summary>
        /// <param name="acumuladoNomina">Acumulado IRPF de Nómina.</param>
        /// <param name="acumuladoFactura">Acumulado IRPF de Factura.</param>
        private decimal Get_IngresoRepercutidoModulo5(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            decimal value = 0;

            if (acumuladoNomina != null)
            {
                // Payroll falls back to zero via Safe() when the in-kind repercussion is missing.
                // A "J" invoice replaces it.
                value = acumuladoNomina.IngresoRepercutidoCDImagenEnEspecie.Safe();
            }

            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "J")
            {
                value = acumuladoFactura.IngresoACuentaRepercutido;
            }

            return value;
        }

        /// <summary>
        /// Genera la composición del fichero telemático para los modelos 111/216.
        /// https://www.agenciatributaria.es/AEAT.sede/Procedimientoini/FB04.shtml
        /// </summary>
        /// <param name="declaracion">Declaración asociada al fichero telemático.</param>
        /// <returns>Cadena de texto con el registro completo.</returns>
        private string GetFicheroTelematicoModelo111_216(Declaracion declaracion)
        {
            string result = string.Empty;
            // The subtype decides the model. Any declaration that is neither Modelo111AEAT nor
            // Modelo216AEAT gives an empty string.
            var modelo111 = declaracion as Modelo111AEAT;

            if (modelo111 != null)
            {
                // The opening tag is built as the model prefix, then the four-character year, the
                // period code and "0000". The closing tag must repeat exactly the same year and
                // period.
                result = "<T1110";

                //Apertura
                var ejercicio = declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0');
                // The year is turned into a fixed four-character field so the tag length stays
                // constant.
                result += ejercicio;
                result += declaracion.Periodo.Codigo;
                result += "0000>";

                //Auxiliar
                result += "<AUX>";
                // The AUX block is made of fixed-width fields: 70 blanks, "1601", 4 blanks, the
                // value of VariablesAccesibles.NifRalrolio, then 213 blanks. Changing any width
                // shifts every later position in the block.
                result += string.Empty.SubstringPadRightSafe(70);
                result += "1601";
                result += string.Empty.SubstringPadRightSafe(4);
                // This value is written with no padding, so its own length is part of the AUX
                // block's total width.
                result += VariablesAccesibles.NifRalrolio;
                result += string.Empty.SubstringPadRightSafe(213);
                result += "</AUX>";

                // The body is built with the same normalized year as the tags, so the header and
                // the content cannot drift apart.
                result += GetContenidoFicheroTelematico111(modelo111, ejercicio);

                // The closing tag mirrors the opening one. If the opening format changes, this
                // line has to change with it.
                result = result + "</T1110" + ejercicio + declaracion.Periodo.Codigo + "0000>";
            }
            else
            {
                var modelo216 = declaracion as Modelo216AEAT;
                if (modelo216 != null)
                {
                    // This 216 branch has the same layout as the 111 branch, and only the model
                    // prefix and the content builder differ. Keep both branches in step when the
                    // layout changes.
                    result = "<T2160";

                    //Apertura
                    var ejercicio = declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0');
                    result += ejercicio;
                    result += declaracion.Periodo.Codigo;
                    result += "0000>";

                    //Auxiliar
                    result += "<AUX>";
                    result += string.Empty.SubstringPadRightSafe(70);
                    result += "1601";
                    result += string.Empty.SubstringPadRightSafe(4);
                    result += VariablesAccesibles.NifRalrolio;
                    result += string.Empty.SubstringPadRightSafe(213);
                    result += "</AUX>";

                    // The model 216 content comes from its own builder, which receives the typed
                    // declaration and the normalized year.
                    result += GetContenidoFicheroTelematico216(modelo216, ejercicio);

                    // The closing tag has to match the "<T2160" opening, including the year and
                    // period.
                    result = result + "</T2160" + ejercicio + declaracion.Periodo.Codigo + "0000>";
                }
            }

            return result;
        }
        #endregion
    }
}
