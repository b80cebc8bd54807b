/*
 * Turns a worker's monthly IRPF accumulations into twelve display strings on a listing row.
 * GetIRPF first collects the IRPF value of each month's record into one
 * ListadoAcumuladosIRPFTrabajadorDto, which has a property per month. It then writes each month as
 * a rounded percentage text into the matching IRPF property of the row it was given. Nothing
 * happens unless the caller's flag is set.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        /// <summary>
        /// Changes elemento in place and returns nothing; acumulados is only read. Months with no
        /// record, or whose value Safe() turns into zero, end up as empty strings, so the listing
        /// shows a blank cell.
        /// </summary>
        private void GetIRPF(ListadosAcumuladosIRPFTrabajadorDto elemento, IList<AcumuladoIRPFDto> acumulados, bool ConRetencionIRPFIRPF)
        {
            // When the flag is false, the twelve IRPF properties of elemento keep whatever values
            // they already had.
            if (ConRetencionIRPFIRPF)
            {
                ListadoAcumuladosIRPFTrabajadorDto listado;
                // For each month from 1 to 12, the first record in acumulados with that Mes
                // supplies IRPF, and a missing month gives null. Later records for the same month
                // are ignored, and records with Mes outside 1–12 are never read. For example,
                // records for Mes 3 (IRPF 15) and Mes 3 (IRPF 19) with nothing for Mes 1 give
                // Enero null and Marzo 15. A null acumulados list makes Where throw.
                var total = new ListadoAcumuladosIRPFTrabajadorDto {Id = 0, Descripcion = "Irpf".TranslateLabel(), 
                Enero =  acumulados.Where(a => a.Mes == 1).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 1).FirstOrDefault().IRPF,
                Febrero = acumulados.Where(a => a.Mes == 2).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 2).FirstOrDefault().IRPF,
                Marzo = acumulados.Where(a => a.Mes == 3).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 3).FirstOrDefault().IRPF,
                Abril = acumulados.Where(a => a.Mes == 4).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 4).FirstOrDefault().IRPF,
                Mayo = acumulados.Where(a => a.Mes == 5).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 5).FirstOrDefault().IRPF,
                Junio = acumulados.Where(a => a.Mes == 6).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 6).FirstOrDefault().IRPF,
                Julio = acumulados.Where(a => a.Mes == 7).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 7).FirstOrDefault().IRPF,
                Agosto = acumulados.Where(a => a.Mes == 8).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 8).FirstOrDefault().IRPF,
                Septiembre = acumulados.Where(a => a.Mes == 9).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 9).FirstOrDefault().IRPF,
                Octubre = acumulados.Where(a => a.Mes == 10).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 10).FirstOrDefault().IRPF,
                Noviembre = acumulados.Where(a => a.Mes == 11).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 11).FirstOrDefault().IRPF,
                Diciembre = acumulados.Where(a => a.Mes == 12).FirstOrDefault() == null ? null : acumulados.Where(a => a.Mes == 12).FirstOrDefault().IRPF


            };



                // listado and total refer to the same object; the Id and Descripcion set above are
                // not copied into elemento.
                listado = total;

                // A zero from Safe() gives string.Empty. Any other value goes through Redondear,
                // is turned into text and gets "%" appended, so Marzo 15 from the example becomes
                // Redondear's text for 15 followed by "%".
                elemento.IRPFEnero = listado.Enero.Safe() == 0 ? string.Empty : string.Format(listado.Enero.Safe().Redondear().ToString() + "%");
                elemento.IRPFFebrero = listado.Febrero.Safe() == 0 ? string.Empty : string.Format(listado.Febrero.Safe().Redondear().ToString() + "%");
                elemento.IRPFMarzo = listado.Marzo.Safe() == 0 ? string.Empty : string.Format(listado.Marzo.Safe().Redondear().ToString() + "%");
                elemento.IRPFAbril = listado.Abril.Safe() == 0 ? string.Empty : string.Format(listado.Abril.Safe().Redondear().ToString() + "%");
                elemento.IRPFMayo = listado.Mayo.Safe() == 0 ? string.Empty : string.Format(listado.Mayo.Safe().Redondear().ToString() + "%");
                elemento.IRPFJunio = listado.Junio.Safe() == 0 ? string.Empty : string.Format(listado.Junio.Safe().Redondear().ToString() + "%");
                elemento.IRPFJulio = listado.Julio.Safe() == 0 ? string.Empty : string.Format(listado.Julio.Safe().Redondear().ToString() + "%");
                elemento.IRPFAgosto = listado.Agosto.Safe() == 0 ? string.Empty : string.Format(listado.Agosto.Safe().Redondear().ToString() + "%");
                elemento.IRPFSeptiembre = listado.Septiembre.Safe() == 0 ? string.Empty : string.Format(listado.Septiembre.Safe().Redondear().ToString() + "%");
                elemento.IRPFOctubre = listado.Octubre.Safe() == 0 ? string.Empty : string.Format(listado.Octubre.Safe().Redondear().ToString() + "%");
                elemento.IRPFNoviembre = listado.Noviembre.Safe() == 0 ? string.Empty : string.Format(listado.Noviembre.Safe().Redondear().ToString() + "%");
                // Each month reads only its own property, so the twelve assignments do not depend
                // on one another's order.
                elemento.IRPFDiciembre = listado.Diciembre.Safe() == 0 ? string.Empty : string.Format(listado.Diciembre.Safe().Redondear().ToString() + "%");
            }
        }

    }
}
