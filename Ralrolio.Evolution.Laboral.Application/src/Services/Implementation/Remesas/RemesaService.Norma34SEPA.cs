/*
 * Builds and stores payroll remittances (remesas) and produces the SEPA credit-transfer XML
 * (pain.001.001.03) that pays each worker. SaveRemesa gives each new remittance the next order
 * number and copies every worker's amounts onto it before saving. GetXMLTransferenciasNorma34SEPA
 * takes the company identity from the first transfer and joins a group header from GetGrpHdr with
 * one payment block from GetPmtInf; both count and sum only positive amounts.
 * RepartirImporteFijoCuentaTrabajador changes the shared ImportesRemesaDto as it goes, handing a
 * fixed amount out across the amount categories in a fixed order. Other methods list a company's
 * paying accounts, filter remittances by the user's company access and look up BIC codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Remesas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// Hands the fixed per-account amount out over the categories in this order: payroll, extra
        /// pays, settlement liquidation, settlement payroll, advances, bonus, arrears. For each
        /// category, the worker gets the smaller of the category and the fixed amount still left,
        /// and the fixed amount drops by what was given, so it never goes below zero. Once the
        /// fixed amount reaches zero, the later categories are skipped. Example: payroll 100 and
        /// fixed 60 give nuevo payroll 60, leave importes payroll at 40 and fixed at 0.
        /// </summary>
        private static void RepartirImporteFijoCuentaTrabajador(ImportesRemesaDto importes, TrabajadorListadoDto nuevo)
        {
            if (importes.ImporteNominas > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteNominas = importes.ImporteNominas > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteNominas;
                importes.ImporteNominas -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImporteNominas;
            }
            if (importes.ImportePagasExtra > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImportePagasExtra = importes.ImportePagasExtra > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImportePagasExtra;
                importes.ImportePagasExtra -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImportePagasExtra;
            }
            if (importes.ImporteFiniquitosLiquidacion > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteFiniquitosLiquidacion = importes.ImporteFiniquitosLiquidacion > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteFiniquitosLiquidacion;
                importes.ImporteFiniquitosLiquidacion -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImporteFiniquitosLiquidacion;
            }
            if (importes.ImporteFiniquitosNomina > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteFiniquitosNomina = importes.ImporteFiniquitosNomina > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteFiniquitosNomina;
                importes.ImporteFiniquitosNomina -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImporteFiniquitosNomina;
            }
            if (importes.ImporteAnticipos > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteAnticipos = importes.ImporteAnticipos > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteAnticipos;
                importes.ImporteAnticipos -= importes.ImporteFijoCuenta;
                // Subtracting the whole fixed amount can leave the advance below zero when the
                // fixed amount was larger; for this category the result is then set to zero.
                if (importes.ImporteAnticipos < 0)
                {
                    importes.ImporteAnticipos = 0;
                }
                importes.ImporteFijoCuenta -= nuevo.ImporteAnticipos;
            }
            if (importes.ImporteBonus > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteBonus = importes.ImporteBonus > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteBonus;
                importes.ImporteBonus -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImporteBonus;
            }
            if (importes.ImporteAtrasos > 0 && importes.ImporteFijoCuenta > 0)
            {
                nuevo.ImporteAtrasos = importes.ImporteAtrasos > importes.ImporteFijoCuenta ? importes.ImporteFijoCuenta : importes.ImporteAtrasos;
                importes.ImporteAtrasos -= importes.ImporteFijoCuenta;
                importes.ImporteFijoCuenta -= nuevo.ImporteAtrasos;
            }
        }

        public IList<RemesaDto> GetRemesasFiltradasPorUsuario()
        {
            var remesas = GetAll();
            // Asks the authorization manager which of the companies behind the loaded remittances
            // the user may not access. Each company id is sent only once.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(remesas.Select(x => x.EmpresaLaboralId).Distinct().ToList());
            // Remittances for any company in that denied list are dropped; all others are
            // returned.
            return remesas.Where(x => !empresasWithoutAccess.Contains(x.EmpresaLaboralId)).ToList();
        }

        public IList<CuentaBancoDto> GetCuentasBancoEmpresaPagoNominas(EmpresaLaboralListadoDto empresaLaboral)
        {
            // A null company or an id of zero or below is not looked up; an empty list comes back.
            if (empresaLaboral == null || empresaLaboral.Id <= 0)
            {
                return new List<CuentaBancoDto>();
            }
            return GetCuentasBancoEmpresaPagoNominas(empresaLaboral.Id);
        }

        private IList<CuentaBancoDto> GetCuentasBancoEmpresaPagoNominas(int empresaLaboralId)
        {
            // Collects the accounts of the main centre and of every other centre of the company,
            // keeps only payroll (the accounts remittances are paid from), current and savings
            // accounts, and keeps one account per IBAN.
            // AsEnumerable moves the rest of the chain into memory, so DistinctBy runs on loaded
            // entities.
            var results = RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => x.Id == empresaLaboralId).Select(x => new List<Centro> { x.MainCentro }.Concat(x.Centros))
                .SelectMany(x => x).AsEnumerable().SelectMany(x => x.CuentasBanco).Where(x => x.TipoCuenta == TipoCuentaBanco.PagoNominas || x.TipoCuenta == TipoCuentaBanco.CuentaCorriente || x.TipoCuenta == TipoCuentaBanco.CuentaAhorro)
                .DistinctBy(x => x.IBAN).ToList();
            // With no matching accounts, a new empty list is returned instead of projecting the
            // empty result.
            if (results == null || results.Count == 0)
            {
                return new List<CuentaBancoDto>();
            }
            return results.ProjectedAsCollection<CuentaBanco, CuentaBancoDto>(TypeAdapter);
        }

        public int SaveRemesa(DateTime fechaPago, DateTime periodo, string concepto, IList<TrabajadorListadoDto> trabajadores, CuentaBancoDto bancoOrigen, bool nominasDelPeriodo,
            bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool refundirTransferencias, bool utilizarCuentaBancoCentroTrabajador, MetodoPagoEnum metodoPago)
        {
            // The order number is the current maximum plus one. The period is moved to the first
            // day of its month and the payment date to the start of its day.
            var remesa = RemesaFactory.CreateRemesa();
            remesa.NumeroOrden = GetNextNumeroOrden();
            remesa.Periodo = periodo.StartOfMonth();
            remesa.FechaPago = fechaPago.StartOfDay();
            remesa.MetodoPago = metodoPago;
            remesa.IBAN = bancoOrigen.IBAN;
            // The source account's IBAN is stored on the remittance itself, not only in the
            // generated file.
            remesa.Concepto = concepto;

            // Se guardan las opciones escogidas por el usuario
            remesa.NominasDelPeriodo = nominasDelPeriodo;
            remesa.PagasExtra = pagasExtra;
            remesa.Atrasos = atrasos;
            remesa.Bonus = bonus;
            remesa.Anticipos = anticipos;
            remesa.EmbargosJudiciales = embargosJudiciales;
            remesa.FiniquitosImportesNominas = finiquitosImportesNominas;
            remesa.FiniquitosImportesLiquidacion = finiquitosImportesLiquidacion;
            remesa.UtilizarCuentaBancoCentroTrabajador = utilizarCuentaBancoCentroTrabajador;
            remesa.RefundirTransferencias = refundirTransferencias;

            // The remittance's company is read from the first worker in the list, so the list is
            // expected to hold workers of a single company.
            remesa.EmpresaLaboralId = trabajadores.FirstOrDefault().IdEmpresaLaboral;
            remesa.Trabajadores = new System.Collections.ObjectModel.ObservableCollection<TrabajadorRemesa>();
            remesa.Estado = EstadoRemesaEnum.Pendiente;
            // Each worker becomes a TrabajadorRemesa carrying its IBAN, total, per-category
            // amounts, garnishment amounts and references. The values are copied as they stand,
            // with no recalculation.
            foreach (var item in trabajadores)
            {
                var trabajador = RemesaFactory.CreateTrabajador();
                trabajador.TrabajadorId = item.Id;
                trabajador.FichaId = item.IdFichaReferida;
                trabajador.IBAN = item.IBAN;
                trabajador.Importe = item.Importe;
                trabajador.ImporteNominas = item.ImporteNominas;
                trabajador.ImportePagasExtra = item.ImportePagasExtra;
                trabajador.ImporteFiniquitosLiquidacion = item.ImporteFiniquitosLiquidacion;
                trabajador.ImporteFiniquitosNomina = item.ImporteFiniquitosNomina;
                trabajador.ImporteAnticipos = item.ImporteAnticipos;
                trabajador.ImporteBonus = item.ImporteBonus;
                trabajador.ImporteEmbargos = item.ImporteEmbargos;
                trabajador.ImporteEmbargosDietas = item.ImporteEmbargosDietas;
                trabajador.ImporteEmbargosSalarios = item.ImporteEmbargosSalarios;
                trabajador.ImporteAtrasos = item.ImporteAtrasos;
                trabajador.Expediente = item.Expediente;
                trabajador.ReferenciaDietas = item.ReferenciaDietas;
                trabajador.ReferenciaSueldos = item.ReferenciaSueldos;

                remesa.AddTrabajador(trabajador);
            }
            // After SaveOrUpdate, the remittance's Id is read and returned to the caller.
            RepositoryFactory.SaveOrUpdate(remesa);
            return remesa.Id;
        }

        public string GetRutaNorma34SEPA()
        {
            // FirstOrDefault yields null when no preference row without a company exists.
            return RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa == null) // SOLO COLECTA LA RUTA DE LA EMPRESA MATRIZ
                .Select(x => x.RutaTransferenciasNorma34SEPA).FirstOrDefault();
        }

        public string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoEnum SelectedMetodoPago, string conceptoTransferencia)
        {
            // Both start empty and stay empty when there are no transfers.
            string nifCifEmpresa = string.Empty;
            string nombreEmpresa = string.Empty;

            // The company NIF and name come from the first transfer, and all transfers are taken
            // to be from one company. With no transfers both keep their initial values. Accents
            // and commas are stripped from the name, which is then escaped for XML.
            if (transferencias != null && transferencias.Count > 0)
            {
                nifCifEmpresa = transferencias[0].CifEmpresa;
                nombreEmpresa = System.Security.SecurityElement.Escape(transferencias[0].NombreEmpresa.RemoveAccents().RemoveComas());
            }

            // The declaration and the pain.001.001.03 namespace are fixed text. The top-level
            // parts are separated by CRLF line breaks.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>" +
                "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pain.001.001.03\">\r\n" +
                "<CstmrCdtTrfInitn>\r\n" +
                GetGrpHdr(transferencias, bancoOrigen, nifCifEmpresa, nombreEmpresa) +
                GetPmtInf(fechaPago, transferencias, bancoOrigen, SelectedMetodoPago, conceptoTransferencia, nifCifEmpresa, nombreEmpresa) +
                "</CstmrCdtTrfInitn>\r\n" +
                "</Document>";
        }

        private string GetGrpHdr(IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, string nifCifEmpresa, string nombreEmpresa)
        {
            // The initiating-party id is the company NIF followed by the account suffix. When the
            // suffix is empty, the result of SubstringPadLeftSafe(3, '0') on an empty string is
            // used in its place.
            var nifBanco = nifCifEmpresa + (!string.IsNullOrEmpty(bancoOrigen.Sufijo) ? bancoOrigen.Sufijo : string.Empty.SubstringPadLeftSafe(3, '0'));
            // A single timestamp feeds both the message id, written in the compact yyyyMMddhhmmss
            // form, and CreDtTm, written in the sortable "s" form.
            var dateNow = DateTime.Now;
            // NbOfTxs and CtrlSum count only positive amounts, the same filter GetPmtInf applies
            // to the transactions it writes.
            return "<GrpHdr>" +
                "<MsgId>" + string.Format("{0}{1}", nifBanco, dateNow.ToString("yyyyMMddhhmmss")) + "</MsgId>" +
                "<CreDtTm>" + dateNow.ToString("s") + "</CreDtTm>" +
                "<NbOfTxs>" + transferencias.Count(t => t.Importe > 0).ToString() + "</NbOfTxs>" +
                "<CtrlSum>" + string.Format("{0:0.00}", transferencias.Where(t => t.Importe > 0).Sum(t => t.Importe)).Replace(",", ".") + "</CtrlSum>" +
                "<InitgPty>" +
                    "<Nm>" + nombreEmpresa + "</Nm>" +
                    "<Id>" +
                    "<OrgId>" +
                        "<Othr>" +
                            "<Id>" + nifBanco + "</Id>" +
                        "</Othr>" +
                    "</OrgId>" +
                    "</Id>" +
                "</InitgPty>" +
                "</GrpHdr>\r\n";
        }

        private string GetPmtInf(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoEnum SelectedMetodoPago, string conceptoTransferencia, string nifCifEmpresa, string nombreEmpresa)
        {
            // One timestamp is taken for the whole block, so PmtInfId and every EndToEndId share
            // it.
            DateTime now = DateTime.Now;
            // Here the suffix is appended as it is, with no fallback for an empty value.
            string nifBanco = nifCifEmpresa + bancoOrigen.Sufijo;

            string SEPA_info = "<PmtInf>\r\n";
            SEPA_info += "<PmtInfId>" + string.Format("{0}{1}", nifBanco, now.ToString("yyyyMMddhhmmss")) + "</PmtInfId>\r\n";
            // The payment method is written as the enum member's name.
            SEPA_info += "<PmtMtd>" + SelectedMetodoPago + "</PmtMtd>\r\n";
            SEPA_info += "<BtchBookg>true</BtchBookg>\r\n";
            // NbOfTxs and CtrlSum use the same positive-amount filter as the loop below, so they
            // match the transactions actually written.
            SEPA_info += "<NbOfTxs>" + transferencias.Count(t => t.Importe > 0).ToString() + "</NbOfTxs>\r\n";
            SEPA_info += "<CtrlSum>" + string.Format("{0:0.00}", transferencias.Where(t => t.Importe > 0).Sum(t => t.Importe)).Replace(",", ".") + "</CtrlSum>\r\n";
            SEPA_info += "<PmtTpInf>";
            SEPA_info += "<SvcLvl>";
            // The service level is SEPA, the category purpose is SALA and the charge bearer below
            // is SLEV. The debtor's country is fixed to ES and the currency to EUR.
            SEPA_info += "<Cd>SEPA</Cd>";
            SEPA_info += "</SvcLvl>";
            SEPA_info += "<CtgyPurp>";
            SEPA_info += "<Cd>SALA</Cd>";
            SEPA_info += "</CtgyPurp>";
            SEPA_info += "</PmtTpInf>\r\n";
            // The requested execution date is the payment date as year-month-day, with no time
            // part.
            SEPA_info += "<ReqdExctnDt>" + fechaPago.ToString("yyyy-MM-dd") + "</ReqdExctnDt>\r\n";
            SEPA_info += "<Dbtr>";
            SEPA_info += "<Nm>" + nombreEmpresa + "</Nm>";
            SEPA_info += "<PstlAdr>";
            SEPA_info += "<Ctry>ES</Ctry>";
            SEPA_info += "</PstlAdr>";
            SEPA_info += "<Id>";
            SEPA_info += "<OrgId>";
            SEPA_info += "<Othr>";
            SEPA_info += "<Id>" + nifBanco + "</Id>";
            SEPA_info += "</Othr>";
            SEPA_info += "</OrgId>";
            SEPA_info += "</Id>";
            SEPA_info += "</Dbtr>\r\n";
            SEPA_info += "<DbtrAcct>";
            SEPA_info += "<Id>";
            SEPA_info += "<IBAN>" + bancoOrigen.IBAN + "</IBAN>";
            SEPA_info += "</Id>";
            SEPA_info += "<Ccy>EUR</Ccy>";
            SEPA_info += "</DbtrAcct>\r\n";
            SEPA_info += "<DbtrAgt>";
            SEPA_info += "<FinInstnId>";
            // The debtor agent's BIC comes straight from the source account DTO.
            SEPA_info += "<BIC>" + bancoOrigen.CodigoSwiftBic + "</BIC>";
            SEPA_info += "</FinInstnId>";
            SEPA_info += "</DbtrAgt>";
            SEPA_info += "<ChrgBr>SLEV</ChrgBr>\r\n";
#warning IMPORTANTE: La generación de código SEPA por importe 0€ implica un rechazo de las entidades al no poder procesarlo. Se realiza un where para eliminar las posibles cuentas a 0€
            foreach (TrabajadorListadoDto t in transferencias.Where(x => x.Importe > 0))
            {
                SEPA_info += "<CdtTrfTxInf>";
                SEPA_info += "<PmtId>";
                // EndToEndId joins the worker's NIF, the referred record id and the shared
                // timestamp, as NIF/id-timestamp. Example: NifCif "X" and IdFichaReferida 42 give
                // "X/42-" followed by the timestamp.
                SEPA_info += "<EndToEndId>" + string.Format("{0}/{1}-{2}", t.NifCif, t.IdFichaReferida, now.ToString("yyyyMMddhhmmss")) + "</EndToEndId>";
                SEPA_info += "</PmtId>";
                SEPA_info += "<Amt>";
                // Same culture handling as the control sum, so each amount is written with a dot
                // and two decimals.
                SEPA_info += "<InstdAmt Ccy=\"EUR\">" + string.Format("{0:0.00}", t.Importe).Replace(",", ".") + "</InstdAmt>";
                SEPA_info += "</Amt>";
                SEPA_info += "<CdtrAgt>";
                SEPA_info += "<FinInstnId>";
                SEPA_info += "<BIC>" + t.BIC + "</BIC>";
                SEPA_info += "</FinInstnId>";
                SEPA_info += "</CdtrAgt>";
                SEPA_info += "<Cdtr>";
                // The holder name is run through Safe and trimmed, accents and commas are
                // stripped, and the result is escaped for XML.
                SEPA_info += "<Nm>" + System.Security.SecurityElement.Escape(t.Titular.Safe().Trim().RemoveAccents().RemoveComas()) + "</Nm>";
                SEPA_info += "<PstlAdr>";
                SEPA_info += "<Ctry>ES</Ctry>";
                SEPA_info += "</PstlAdr>";
                SEPA_info += "<Id>";
                SEPA_info += "<PrvtId>";
                SEPA_info += "<Othr>";
                SEPA_info += "<Id>" + t.NifCif + "</Id>"; // SE DEJA EL NIF DEL TRABAJADOR SEGÚN NORMAS SEPA
                SEPA_info += "</Othr>";
                SEPA_info += "</PrvtId>";
                SEPA_info += "</Id>";
                SEPA_info += "</Cdtr>";
                SEPA_info += "<CdtrAcct>";
                SEPA_info += "<Id>";
                SEPA_info += "<IBAN>" + t.IBAN + "</IBAN>";
                SEPA_info += "</Id>";
                SEPA_info += "</CdtrAcct>";
                SEPA_info += "<RmtInf>";
                // When a file number is present, it is put before the concept with one space
                // between them. Accents and commas are stripped from the concept, and the text is
                // escaped for XML.
                SEPA_info += "<Ustrd>" + System.Security.SecurityElement.Escape((!string.IsNullOrEmpty(t.Expediente) ? t.Expediente + " " : string.Empty) + conceptoTransferencia.Safe().RemoveAccents().RemoveComas()) + "</Ustrd>";
                // A structured creditor reference is added only for transfers that have a
                // garnishment reference. Its text is inserted without escaping.
                if (!string.IsNullOrEmpty(t.ReferenciaEmbargo))
                {
                    SEPA_info += "<Strd>";
                    SEPA_info += "<CdtrRefInf>";
                    SEPA_info += "<Ref>" + t.ReferenciaEmbargo + "</Ref>";
                    SEPA_info += "</CdtrRefInf>";
                    SEPA_info += "</Strd>";
                }
                SEPA_info += "</RmtInf>";
                SEPA_info += "</CdtTrfTxInf>\r\n";
            }
            SEPA_info += "</PmtInf>\r\n";
            return SEPA_info;
        }


        public string GetBICFromCodigoEntidad(string codigoEntidad)
        {
            // The entity code must match Banco.Codigo exactly through Equals.
            string resultado = RepositoryFactory.GetAll<Banco>().Where(b => b.Codigo.Equals(codigoEntidad)).Select(b => b.SWIFTBIC).FirstOrDefault();
            // Both a missing bank and a bank with a null BIC end in an empty string, so callers
            // never get null.
            if (resultado != null)
            {
                return resultado;
            }
            return string.Empty;
        }

        private int GetNextNumeroOrden()
        {
            // DefaultIfEmpty(0) makes the first remittance number 1 when none exist. Otherwise the
            // result is the highest number plus one, so 41 gives 42.
            return RepositoryFactory.GetAll<Remesa>().Select(x => x.NumeroOrden).DefaultIfEmpty(0).Max() + 1;
        }
    }
}
