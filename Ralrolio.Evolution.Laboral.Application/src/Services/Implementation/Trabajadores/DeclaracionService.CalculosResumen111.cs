/*
 * Totals withholding amounts from payroll accumulations (AcumuladoIRPF) and professional invoices
 * (FacturaProfesional) into a Modelo111 entity and into per-payee listing rows
 * (RegistroModeloDto). For each record, CalcularDatosModelo111 adds amounts into the model's boxes
 * and records the payee's NIF/CIF in one dictionary per count box under the caller's key.
 * AsignarNumeroPerceptores later turns those dictionaries into payee counts, so it must run only
 * after every record has been processed. CalcularDatosListado111 adds the same amounts to a row
 * that GetModelo111Dictionary finds or creates by NIF/CIF plus month. The Get_Cxx getters pick
 * each amount by perception key and by resident or non-resident mode.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService :
        BaseService<Evolution.Domain.Entities.Declaraciones.Declaracion, Evolution.Application.Dto.Declaraciones.DeclaracionDto>, IDeclaracionService
    {
        #region Calculos resumen 111

        /// <summary>
        /// Called once per record, with either source possibly null. Amount boxes are added to with
        /// +=, so the same modelo111 builds up totals over many calls. Count boxes are only
        /// gathered here, into the dictionaries under key. C28 is recomputed on every call as the
        /// sum of the nine retention boxes, and C30 is C28 minus the manually entered C29. For
        /// example, with C03 = 100, C06 = 20, the other retention boxes at 0 and C29 = 30, C28
        /// becomes 120 and C30 becomes 90.
        /// </summary>
        private void CalcularDatosModelo111(Dictionary<string, IList<string>> c01Dictionary,
                                            Dictionary<string, IList<string>> c04Dictionary,
                                            Dictionary<string, IList<string>> c07Dictionary,
                                            Dictionary<string, IList<string>> c10Dictionary,
                                            Dictionary<string, IList<string>> c13Dictionary,
                                            Dictionary<string, IList<string>> c16Dictionary,
                                            Dictionary<string, IList<string>> c19Dictionary,
                                            Dictionary<string, IList<string>> c22Dictionary,
                                            Dictionary<string, IList<string>> c25Dictionary,
                                            Evolution.Domain.Entities.Declaraciones.Modelo111 modelo111,
                                            string key, AcumuladoIRPF acumuladoNomina,
                                            FacturaProfesional acumuladoFactura)
        {
            // Stays empty for invoice-only calls. The invoice getters read the invoice's own
            // perception key and never use this value.
            var codigoPercepcionIrpf = string.Empty;
            if (acumuladoNomina != null)
            {
                // A payroll accumulation must match a worker file by its file id, and that file
                // must have a perception key. Otherwise the whole calculation stops, and the
                // message names the company, the worker and the file so the data can be corrected.
                var ficha = acumuladoNomina.Trabajador.Fichas.Where(f => f.Id == acumuladoNomina.IdFicha).FirstOrDefault();
                if (ficha.DatosIrpf.ClavePercepcionIrpf == null)
                    throw new ValidationException("Clave de percepcion vacía. Empresa: " + acumuladoNomina.Trabajador.Empresa.Empresa.Codigo + " - Trabajador: " + acumuladoNomina.Trabajador.CodigoTrabajador + " - Ficha: " + ficha.Numero);

                // This code is passed to the getters for boxes C01 to C12, where a payroll key of
                // "G" leaves the payroll out of C01 to C06. Boxes C13 onwards do not take the
                // code.
                codigoPercepcionIrpf = ficha.DatosIrpf.ClavePercepcionIrpf.Codigo;
            }

            //C01
            Get_C01(c01Dictionary, acumuladoNomina, acumuladoFactura, key, false, codigoPercepcionIrpf);
            //C02
            modelo111.C_02 += Get_C02(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
            //C03
            modelo111.C_03 += Get_C03(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
            //C04
            Get_C04(c04Dictionary, acumuladoNomina, acumuladoFactura, key, false, codigoPercepcionIrpf);
            //C05
            modelo111.C_05 += Get_C05(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
            //C06
            modelo111.C_06 += Get_C06(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);

            //C07
            Get_C07(c07Dictionary, acumuladoNomina, acumuladoFactura, key, codigoPercepcionIrpf);
            //C08
            modelo111.C_08 += Get_C08(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
            //C09
            modelo111.C_09 += Get_C09(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
            //C10
            Get_C10(c10Dictionary, acumuladoNomina, acumuladoFactura, key, codigoPercepcionIrpf);
            //C11
            modelo111.C_11 += Get_C11(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
            //C12
            modelo111.C_12 += Get_C12(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);

            //C13
            Get_C13(c13Dictionary, acumuladoNomina, acumuladoFactura, key);
            //C14
            modelo111.C_14 += Get_C14(acumuladoNomina, acumuladoFactura);
            //C15
            modelo111.C_15 += Get_C15(acumuladoNomina, acumuladoFactura);
            //C16
            Get_C16(c16Dictionary, acumuladoNomina, acumuladoFactura, key);
            //C17
            modelo111.C_17 += Get_C17(acumuladoNomina, acumuladoFactura);
            //C18
            modelo111.C_18 += Get_C18(acumuladoNomina, acumuladoFactura);

            //C19
            Get_C19(c19Dictionary, acumuladoNomina, acumuladoFactura, key);
            //C20
            modelo111.C_20 += Get_C20(acumuladoNomina, acumuladoFactura);
            //C21
            modelo111.C_21 += Get_C21(acumuladoNomina, acumuladoFactura);
            //C22
            Get_C22(c22Dictionary, acumuladoNomina, acumuladoFactura, key);
            //C23
            modelo111.C_23 += Get_C23(acumuladoNomina, acumuladoFactura);
            //C24
            modelo111.C_24 += Get_C24(acumuladoNomina, acumuladoFactura);

            //C25
            Get_C25(c25Dictionary, acumuladoNomina, acumuladoFactura, key);
            //C26
            modelo111.C_26 += Get_C26(acumuladoNomina, acumuladoFactura);
            //C27
            modelo111.C_27 += Get_C27(acumuladoNomina, acumuladoFactura);

            //C28
            modelo111.C_28 = modelo111.C_03 + modelo111.C_06 + modelo111.C_09 + modelo111.C_12 + modelo111.C_15
                + modelo111.C_18 + modelo111.C_21 + modelo111.C_24 + modelo111.C_27;
            //C29
            modelo111.C_29 = modelo111.C_29; // Campo editado manualmente
            //C30
            modelo111.C_30 = modelo111.C_28 - modelo111.C_29;
        }

        /// <summary>
        /// Adds one record's amounts to a listing row instead of to the model boxes. The modulo
        /// string chooses which group of box getters feeds the row's five amount fields and which
        /// label the row gets. Values are added with +=, so a row shared by one NIF/CIF and month
        /// sums all of that payee's records.
        /// </summary>
        private void CalcularDatosListado111(RegistroModeloDto listado111, string modulo, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            // The perception key is found and checked exactly as in CalcularDatosModelo111. A
            // record with no key therefore stops the listing with the same ValidationException.
            var codigoPercepcionIrpf = string.Empty;
            if (acumuladoNomina != null)
            {
                var ficha = acumuladoNomina.Trabajador.Fichas.Where(f => f.Id == acumuladoNomina.IdFicha).FirstOrDefault();
                if (ficha.DatosIrpf.ClavePercepcionIrpf == null)
                    throw new ValidationException("Clave de percepcion vacía. Empresa: " + acumuladoNomina.Trabajador.Empresa.Empresa.Codigo + " - Trabajador: " + acumuladoNomina.Trabajador.CodigoTrabajador + " - Ficha: " + ficha.Numero);

                codigoPercepcionIrpf = ficha.DatosIrpf.ClavePercepcionIrpf.Codigo;
            }

            // Any modulo other than "1" to "5" falls to default and leaves the row unchanged. The
            // key check above has still run in that case.
            switch (modulo)
            {
                // Uses the resident (noResidentes false) forms of C02, C03 and C05 together with
                // C06, so a payroll whose key is "G" adds nothing to these four fields.
                case "1":
                    listado111.Percepcion += Get_C02(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
                    listado111.Retenciones += Get_C03(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
                    listado111.Valoracion += Get_C05(acumuladoNomina, acumuladoFactura, false, codigoPercepcionIrpf);
                    listado111.IngresoACuenta += Get_C06(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
                    listado111.IngresoACuentaRepercutido += Get_IngresoRepercutidoModulo1(acumuladoNomina, acumuladoFactura);
                    // The label is overwritten on every call. A row fed by several modules keeps
                    // the label of the last one.
                    listado111.TipoPercepcion = "I. Asalariados";
                    break;

                // Uses the C08 to C12 getters, which receive the payroll perception code just like
                // the module 1 getters.
                case "2":
                    listado111.Percepcion += Get_C08(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
                    listado111.Retenciones += Get_C09(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
                    listado111.Valoracion += Get_C11(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
                    listado111.IngresoACuenta += Get_C12(acumuladoNomina, acumuladoFactura, codigoPercepcionIrpf);
                    listado111.IngresoACuentaRepercutido += Get_IngresoRepercutidoModulo2(acumuladoNomina, acumuladoFactura);
                    listado111.TipoPercepcion = "II. Actividades económicas";
                    break;

                // Modules 3 and 4 use getters that take no perception code, so the payroll key
                // does not filter them.
                case "3":
                    listado111.Percepcion += Get_C14(acumuladoNomina, acumuladoFactura);
                    listado111.Retenciones += Get_C15(acumuladoNomina, acumuladoFactura);
                    listado111.Valoracion += Get_C17(acumuladoNomina, acumuladoFactura);
                    listado111.IngresoACuenta += Get_C18(acumuladoNomina, acumuladoFactura);
                    listado111.IngresoACuentaRepercutido += Get_IngresoRepercutidoModulo3(acumuladoNomina, acumuladoFactura);
                    listado111.TipoPercepcion = "III. Premios";
                    break;

                case "4":
                    listado111.Percepcion += Get_C20(acumuladoNomina, acumuladoFactura);
                    listado111.Retenciones += Get_C21(acumuladoNomina, acumuladoFactura);
                    listado111.Valoracion += Get_C23(acumuladoNomina, acumuladoFactura);
                    listado111.IngresoACuenta += Get_C24(acumuladoNomina, acumuladoFactura);
                    listado111.IngresoACuentaRepercutido += Get_IngresoRepercutidoModulo4(acumuladoNomina, acumuladoFactura);
                    listado111.TipoPercepcion = "IV. Gananc. patrim. aprov. forestales";
                    break;

                // This module has no valuation or payment-on-account amounts. Valoracion and
                // IngresoACuenta keep whatever earlier calls for other modules stored in the row.
                case "5":
                    listado111.Percepcion += Get_C26(acumuladoNomina, acumuladoFactura);
                    listado111.Retenciones += Get_C27(acumuladoNomina, acumuladoFactura);
                    listado111.Valoracion = listado111.Valoracion;
                    listado111.IngresoACuenta = listado111.IngresoACuenta;
                    listado111.IngresoACuentaRepercutido += Get_IngresoRepercutidoModulo5(acumuladoNomina, acumuladoFactura);
                    listado111.TipoPercepcion = "V. Cesión derechos de imagen";
                    break;

                default:
                    break;
            }
        }
        #endregion // Calculos resumen 111

        /// <summary>
        /// Chooses monthly period types only when tipoPeriodo is exactly PeriodoMensualDto. Any
        /// other type, including null, gets the quarterly set. Everything else is passed straight
        /// into the DeclaracionResumenDto constructor.
        /// </summary>
        public DeclaracionResumenDto GetResumen(TipoDeclaracionEnum tipo, string modelo, string modeloStr, string nif, string nombre,
                                                string periodoStr, IList<Evolution.Application.Dto.Declaraciones.DeclaracionDto> declaracionesDelEjercicio,
                                                Type tipoPeriodo, bool editable, int ejercicio, string error = "")
        {
            var tiposPeriodo = tipoPeriodo == typeof(Evolution.Application.Dto.Empresas.PeriodoMensualDto) ? GetTiposPeriodoMensuales() : GetTiposPeriodoTrimestrales();
            var resumen = new DeclaracionResumenDto(tipo, tiposPeriodo, modelo, modeloStr, nif, nombre, periodoStr, declaracionesDelEjercicio, tipoPeriodo,
                                                    editable, ejercicio, error);
            return resumen;
        }

        /// <summary>
        /// Finds or creates the listing row for one payee and month. The key is the plain
        /// concatenation nifCif + mes. The incoming listado111 value is never read; it is always
        /// replaced by the found or new row, and the caller must use the return value.
        /// </summary>
        private RegistroModeloDto GetModelo111Dictionary(Dictionary<string, RegistroModeloDto> listado111Dictionary, RegistroModeloDto listado111, string nifCif,
                                                         string nombreCompleto, string mes, string codigoTrabajador = null)
        {
            if (listado111Dictionary.ContainsKey(nifCif + mes))
            {
                listado111 = listado111Dictionary[nifCif + mes];
                // Appends the worker code with "/" only if it is not already part of the stored
                // text. This is a substring test, so an existing "12" already holds "1" and a new
                // code "1" is not appended.
                if (!string.IsNullOrEmpty(codigoTrabajador) && !(listado111.CodigoTrabajador.Contains(codigoTrabajador)))
                    (listado111).CodigoTrabajador = (listado111).CodigoTrabajador + "/" + codigoTrabajador;
            }
            else
            {
                // A new row is created with the given name and worker code and is added to the
                // dictionary before it is returned. Later calls for the same NIF/CIF and month
                // then reach the branch above.
                listado111 = new RegistroModeloDto(nifCif, nombreCompleto, mes, codigoTrabajador);
                listado111Dictionary.Add(nifCif + mes, (listado111));
            }
            return (listado111);
        }

        /// <summary>
        /// Splits the holder's name into the name and surname fields the model output uses. The
        /// NIF/CIF format decides the split.
        /// </summary>
        private void GetNombreApellidosParaModelos(string nifCifEmpresa, EmpresaLaboralDto empresaLaboral, out string nombre, out string apellidos)
        {
            // A value that passes the CIF check is treated as a company. Its full name goes into
            // apellidos and nombre is left empty.
            if (NifCifValidationFunctions.ValidateCIF((nifCifEmpresa)))
            {
                apellidos = empresaLaboral.Empresa.NombreEmpresa;
                nombre = string.Empty;
            }
            else
            {
                // Each surname is trimmed before joining. The outer Trim removes the joining space
                // when the second surname is empty, so "Perez" with no second surname gives
                // "Perez" and not "Perez ".
                apellidos = (empresaLaboral.Empresa.Apellido.Safe().Trim() + " " + empresaLaboral.Empresa.SegundoApellido.Safe().Trim()).Safe().Trim();
                nombre = empresaLaboral.Empresa.Nombre.Safe().Trim();
            }
            // Commas are removed from both parts. Double spaces in apellidos are replaced in a
            // single pass, so three spaces become two and not one. nombre only loses its commas.
            apellidos = apellidos.Safe().Replace(",", "").Replace("  ", " ").Trim();
            nombre = nombre.Safe().Replace(",", "").Trim();
        }

        /// <summary>
        /// Sets the nine count boxes of every model from the number of NIF/CIF entries stored under
        /// the model's own key. A key missing from a dictionary gives 0. Earlier values in these
        /// boxes are overwritten, not added to, so this must run after all records have been
        /// through CalcularDatosModelo111.
        /// </summary>
        private void AsignarNumeroPerceptores<TEntity>(Dictionary<string, TEntity> modelos111Dictionary,
                                                       Dictionary<string, IList<string>> c01Dictionary,
                                                       Dictionary<string, IList<string>> c04Dictionary,
                                                       Dictionary<string, IList<string>> c07Dictionary,
                                                       Dictionary<string, IList<string>> c10Dictionary,
                                                       Dictionary<string, IList<string>> c13Dictionary,
                                                       Dictionary<string, IList<string>> c16Dictionary,
                                                       Dictionary<string, IList<string>> c19Dictionary,
                                                       Dictionary<string, IList<string>> c22Dictionary,
                                                       Dictionary<string, IList<string>> c25Dictionary) where TEntity : Evolution.Domain.Entities.Declaraciones.Modelo111
        {
            // Each model in modelos111Dictionary is matched to the count dictionaries by its key,
            // so the keys must be the same ones passed to CalcularDatosModelo111.
            foreach (var item in modelos111Dictionary)
            {
                var mod111 = item.Value;

                mod111.C_01 = c01Dictionary.ContainsKey(item.Key) ? c01Dictionary[item.Key].Count() : 0;
                mod111.C_04 = c04Dictionary.ContainsKey(item.Key) ? c04Dictionary[item.Key].Count() : 0;
                mod111.C_07 = c07Dictionary.ContainsKey(item.Key) ? c07Dictionary[item.Key].Count() : 0;
                mod111.C_10 = c10Dictionary.ContainsKey(item.Key) ? c10Dictionary[item.Key].Count() : 0;
                mod111.C_13 = c13Dictionary.ContainsKey(item.Key) ? c13Dictionary[item.Key].Count() : 0;
                mod111.C_16 = c16Dictionary.ContainsKey(item.Key) ? c16Dictionary[item.Key].Count() : 0;
                mod111.C_19 = c19Dictionary.ContainsKey(item.Key) ? c19Dictionary[item.Key].Count() : 0;
                mod111.C_22 = c22Dictionary.ContainsKey(item.Key) ? c22Dictionary[item.Key].Count() : 0;
                mod111.C_25 = c25Dictionary.ContainsKey(item.Key) ? c25Dictionary[item.Key].Count() : 0;
            }
        }

        /// <summary>
        /// Records one payee under key. In normal mode each NIF/CIF is stored once per key, so the
        /// count is the number of distinct payees. With noResidentes every call appends, duplicates
        /// included, so the count is the number of records.
        /// </summary>
        private static void AddNifCifDictionary(Dictionary<string, IList<string>> dictionary, string key, string nifCif, bool noResidentes = false)
        {
            IList<string> items = new List<string>();

            // The first entry for a key creates its list. This happens in both modes, so the first
            // record is never checked for duplicates.
            if (!dictionary.ContainsKey(key))
            {
                items.Add(nifCif);
                dictionary.Add(key, items);
            }
            else
            {
                if (!noResidentes)
                {
                    items = dictionary[key];
                    // Compares exact strings, so the same NIF/CIF written with different case or
                    // spacing counts as two payees.
                    if (!items.Any(p => p == nifCif))
                    {
                        items.Add(nifCif);
                        dictionary[key] = items;
                    }
                }
                else
                {
                    items = dictionary[key];
                    items.Add(nifCif);
                    dictionary[key] = items;
                }
            }
        }

        /// <summary>
        /// A payee is counted in C01 only when its own C02 amount is above zero. Zero or negative
        /// amounts add no NIF/CIF. The payroll and invoice sources are tested separately, each with
        /// the other passed as null, so one call can register both a worker and a professional.
        /// </summary>
        private void Get_C01(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina,
                             FacturaProfesional acumuladoFactura, string key, bool noResidentes = false, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            if (acumuladoNomina != null)
            {
                if (Get_C02(acumuladoNomina, null, noResidentes, clavePercepcionIrpfAcumuladoNomina) > 0)
                {
                    AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif, noResidentes);
                }
            }
            if (acumuladoFactura != null)
            {
                // No perception code is passed for the invoice, because Get_C02 reads the
                // invoice's own ClavePercepcionIrpf.
                if (Get_C02(null, acumuladoFactura, noResidentes) > 0)
                {
                    AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif, noResidentes);
                }
            }
        }

        /// <summary>
        /// In resident mode, the payroll gives its money perceptions unless its key is "G", and an
        /// invoice gives its withholding base only when its key is "F". In non-resident mode the
        /// split is by whether tax was withheld. A record with withholding above zero gives money
        /// plus in-kind amounts here, and Get_C05 takes the records with zero withholding. For
        /// example, a payroll with IRPF 0, money 1000 and in-kind 200 gives 0 here and 1200 in
        /// Get_C05.
        /// </summary>
        private decimal Get_C02(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, bool noResidentes = false,
                                string clavePercepcionIrpfAcumuladoNomina = null)
        {
            var resultado = 0M;
            if (noResidentes == false)
            {
                if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() != "G")
                {
                    resultado = acumuladoNomina.GetPercepcionesDinerariasTotalesModelo111_216();
                }
                // An invoice with any key other than "F" gives 0 in resident mode.
                if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "F")
                {
                    resultado = acumuladoFactura.BaseRetencion;
                }
            }
            else
            {
                if (acumuladoNomina != null && acumuladoNomina.IRPF.Safe() > 0)
                {
                    resultado = acumuladoNomina.GetPercepcionesDinerariasTotalesModelo111_216() +
                                acumuladoNomina.GetValoracionPercepcionesEnEspecieTotal();
                }
                if (acumuladoFactura != null && acumuladoFactura.ImporteRetencion > 0)
                {
                    resultado = acumuladoFactura.BaseRetencion + acumuladoFactura.Valoracion;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Follows the same conditions as Get_C02 but returns the withholding on money payments. In
        /// non-resident mode it adds the payment on account for in-kind amounts, so that a record's
        /// whole withholding falls in this box.
        /// </summary>
        private decimal Get_C03(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, bool noResidentes = false,
                                string clavePercepcionIrpfAcumuladoNomina = null)
        {
            var resultado = 0M;
            if (noResidentes == false)
            {
                if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() != "G")
                {
                    resultado = acumuladoNomina.GetRetencionesDinerariasTotalesModelo111_216();
                }
                if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "F")
                {
                    resultado = acumuladoFactura.ImporteRetencion;
                }
            }
            else
            {
                if (acumuladoNomina != null && acumuladoNomina.IRPF.Safe() > 0)
                {
                    resultado = acumuladoNomina.GetRetencionesDinerariasTotalesModelo111_216() +
                                acumuladoNomina.GetIngresoACuentaTotal();
                }
                if (acumuladoFactura != null && acumuladoFactura.ImporteRetencion > 0)
                {
                    resultado = acumuladoFactura.ImporteRetencion + acumuladoFactura.IngresoACuenta;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Builds the C04 payee list the way Get_C01 builds C01, but tests the C05 amount. A payee
        /// with both money and in-kind amounts can therefore appear in both lists.
        /// </summary>
        private void Get_C04(Dictionary<string, IList<string>> dictionary, AcumuladoIRPF acumuladoNomina,
                             FacturaProfesional acumuladoFactura, string key, bool noResidentes = false, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            if (acumuladoNomina != null)
            {
                if (Get_C05(acumuladoNomina, null, noResidentes, clavePercepcionIrpfAcumuladoNomina) > 0)
                {
                    AddNifCifDictionary(dictionary, key, acumuladoNomina.Trabajador.NifCif, noResidentes);
                }
            }
            if (acumuladoFactura != null)
            {
                if (Get_C05(null, acumuladoFactura, noResidentes) > 0)
                {
                    AddNifCifDictionary(dictionary, key, acumuladoFactura.Profesional.NifCif, noResidentes);
                }
            }
        }

        /// <summary>
        /// In resident mode this returns the in-kind valuation, under the same "G" and "F" key
        /// rules as Get_C02. In non-resident mode it returns money plus in-kind amounts only for
        /// records where nothing was withheld. The tests are == 0 here and &gt; 0 in Get_C02, so a
        /// record with negative withholding lands in neither box.
        /// </summary>
        private decimal Get_C05(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, bool noResidentes = false, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            var resultado = 0M;
            if (noResidentes == false)
            {
                if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() != "G")
                {
                    resultado = acumuladoNomina.GetValoracionPercepcionesEnEspecieTotal();
                }
                if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "F")
                {
                    resultado = acumuladoFactura.Valoracion;
                }
            }
            else
            {
                if (acumuladoNomina != null && acumuladoNomina.IRPF.Safe() == 0)
                {
                    resultado = acumuladoNomina.GetPercepcionesDinerariasTotalesModelo111_216() +
                                acumuladoNomina.GetValoracionPercepcionesEnEspecieTotal();
                }
                if (acumuladoFactura != null && acumuladoFactura.ImporteRetencion == 0)
                {
                    resultado = acumuladoFactura.BaseRetencion + acumuladoFactura.Valoracion;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Returns the payment on account for in-kind amounts. It has no non-resident mode and
        /// filters only by the payroll key "G" and the invoice key "F", like the resident branch of
        /// Get_C02.
        /// </summary>
        private decimal Get_C06(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, string clavePercepcionIrpfAcumuladoNomina = null)
        {
            var resultado = 0M;
            if (acumuladoNomina != null && clavePercepcionIrpfAcumuladoNomina.Safe() != "G")
            {
                resultado = acumuladoNomina.GetIngresoACuentaTotal();
            }
            if (acumuladoFactura != null && acumuladoFactura.ClavePercepcionIrpf.Codigo == "F")
            {
                resultado = acumuladoFactura.IngresoACuenta;
            }
            return resultado;
        }
    }
}
