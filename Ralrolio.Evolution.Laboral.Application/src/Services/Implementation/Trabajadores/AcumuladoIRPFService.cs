/*
 * Gathers acumulado IRPF data, one result per ficha, for a range of months within one ejercicio.
 * It loads the worker's fichas whose contract dates overlap that period, builds a FichaListDto for
 * each, and passes it to GetDatosAcumuladoIRPFFromFicha.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        public AcumuladoIRPFService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// An idFicha of 0 keeps every ficha. A ficha is kept when it has no FechaAlta or FechaAlta
        /// is on or before the period end, and no FechaBaja or FechaBaja is on or after the period
        /// start.
        /// </summary>
        public IList<DatosAcumuladoIRPFDto> GetDatosAcumuladoIRPF(int IdTrabajador, int ejercicio, int mesIni = 1, int mesFin = 12, int idFicha=0)
        {
            // The period starts at midnight on day 1 of mesIni. A month outside 1 to 12 makes the
            // DateTime constructor throw.
            DateTime ejercicioIni = new DateTime(ejercicio, mesIni, 1);
            // DaysInMonth gives the last day of mesFin, so mesFin 2 in a leap year ends on day 29
            // at 23:59:59.
            DateTime ejercicioFin = new DateTime(ejercicio, mesFin, DateTime.DaysInMonth(ejercicio, mesFin), 23, 59, 59);

            //Obtener las fichas
            var datos = base.RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Id == IdTrabajador).SelectMany(t => t.Fichas.Where(f => (idFicha == 0 || idFicha == f.Id) && 
                        (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta <= ejercicioFin) && 
                        (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja >= ejercicioIni))
                        .Select(f => new { f.Id, f.DatosContrato.FechaAlta, f.DatosContrato.FechaBaja })
                        )
                        .ToList();

            //Generar los datos por ficha
            List<DatosAcumuladoIRPFDto> lstDatosIRPF = new List<DatosAcumuladoIRPFDto>();
            foreach (var f in datos){
                // A missing contract date becomes an empty string; other dates are formatted as
                // dd/MM/yyyy.
                FichaListDto ficha = new FichaListDto(){ Id = f.Id,
                        FechaAlta= f.FechaAlta.HasValue ? f.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty, 
                        FechaBaja= f.FechaBaja.HasValue ? f.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty };
                var datosIRPF = GetDatosAcumuladoIRPFFromFicha(IdTrabajador, ficha, ejercicio, mesIni, mesFin);
                lstDatosIRPF.Add(datosIRPF);
            }

            // The list is empty when the worker has no matching ficha.
            return lstDatosIRPF;
        }
    }
}
