/*
 * Builds one ficha's IRPF accumulations for a worker across a span of months in a year, with one
 * row per month. GetDatosAcumuladoIRPFFromFicha loads the stored rows and creates an empty row for
 * each month that has none, using CreateAcumuladoIRPFDtoVacio. It marks each row editable when the
 * month falls between the ficha's start and end dates. It also attaches to each row a read-only
 * Original for comparison.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : Core.Application.BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        public DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromFicha(int IdTrabajador, Application.Dto.Trabajadores.FichaListDto ficha, int ejercicio, int mesIni = 1, int mesFin = 12)
        {
            DatosAcumuladoIRPFDto tr = new DatosAcumuladoIRPFDto();
            // With no ficha or no start date, the start defaults to day 1 of mesIni. A date not in
            // dd/MM/yyyy form makes ParseExact throw.
            DateTime fechaAlta = ficha == null || string.IsNullOrEmpty(ficha.FechaAlta) ? new DateTime(ejercicio, mesIni, 1) : DateTime.ParseExact(ficha.FechaAlta, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            // With no end date, the end defaults to 23:59:59 on the last day of mesFin. For mesFin
            // = 2 in 2024, that is 29/02/2024.
            DateTime fechaBaja = ficha == null || string.IsNullOrEmpty(ficha.FechaBaja) ? new DateTime(ejercicio, mesFin, DateTime.DaysInMonth(ejercicio, mesFin), 23, 59, 59) : DateTime.ParseExact(ficha.FechaBaja, "dd/MM/yyyy", CultureInfo.InvariantCulture);

            //Acumulados es una observablecollection para que pinte la tabla con la ordenacion correcta a la query
            var acumulados = (ficha != null ? RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => a.IdTrabajador == IdTrabajador && a.IdFicha == ficha.Id && a.Anyo == ejercicio && a.Mes >= mesIni && a.Mes <= mesFin && a.IdOriginal != null).ToList() : RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => a.IdTrabajador == IdTrabajador && a.Anyo == ejercicio && a.Mes >= mesIni && a.Mes <= mesFin && a.IdOriginal != null).ToList()) ?? new List<AcumuladoIRPF>();
            var acumuladosDto = acumulados.Where(a => a.IdTrabajador == IdTrabajador && a.Anyo == ejercicio && a.Mes >= mesIni && a.Mes <= mesFin).ProjectedAsCollection<AcumuladoIRPF, AcumuladoIRPFDto>(TypeAdapter);
            for (int i = mesIni; i <= mesFin; i++)
            {
                // If several rows share a month, only the first is used and filled in.
                var actual = acumuladosDto.Where(acumulado => acumulado.Mes == i).FirstOrDefault();
                //Este if ejecuta la regla de negocio de los periodos vacios
                if (actual == null)
                {
                    // Without a ficha, the new row gets ficha id 0, so CreateAcumuladoIRPFDtoVacio
                    // finds no ficha and leaves the contract fields empty.
                    actual = CreateAcumuladoIRPFDtoVacio(ejercicio, i, IdTrabajador, ficha == null ? 0 : ficha.Id);
                    acumuladosDto.Add(actual);
                }
                // A month is editable only inside the active period within the year. For example,
                // with a start of 15/03 this year and an end of 10/09 this year, months 3 to 9 are
                // editable. A start in an earlier year opens the range at month 1, and an end in a
                // later year closes it at month 12.
                actual.Editable = fechaAlta.Year <= ejercicio && fechaBaja.Year >= ejercicio && i >= (fechaAlta.Year < ejercicio ? 1 : fechaAlta.Month) && i <= (fechaBaja.Year > ejercicio ? 12 : fechaBaja.Month);
                if (actual.IdOriginal != null)
                {
                    // Original is loaded from the stored row whose Id equals IdOriginal.
                    actual.Original = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(ac => (int?)ac.Id == actual.IdOriginal).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>(TypeAdapter);
                }
                else
                {
                    // Rows without an IdOriginal, such as the empty rows created above, take their
                    // Original from Clonar.
                    actual.Original = Clonar(actual);
                }
                actual.MesString = actual.Mes.GetMonthName();
                if (actual.Original != null)
                {
                    actual.Original.MesString = actual.MesString;
                    // The Original always shares the row's month label and is never editable,
                    // whatever its source.
                    actual.Original.Editable = false;
                }
            }

            // Rows created in the loop were appended at the end, so sorting by month restores
            // calendar order.
            acumuladosDto = acumuladosDto.OrderBy(a => a.Mes).ToList();
            tr.Acumulados = new ObservableCollection<AcumuladoIRPFDto>(acumuladosDto);
            return tr;
        }

        #region Metodos privados de apoyo

        private AcumuladoIRPFDto CreateAcumuladoIRPFDtoVacio(int anyo, int mes, int idTrabajador, int idFicha)
        {
            // The worker and ficha are looked up here so the empty row can carry their data.
            Trabajador trabajador = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Id == idTrabajador).FirstOrDefault();
            TrabajadorDto trabajadorDto = trabajador != null ? trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter) : null;
            Ficha ficha = RepositoryFactory.GetAll<Ficha>().Where(x => x.Id == idFicha).FirstOrDefault();
            FichaDto fichaDto = ficha != null ? ficha.ProjectedAs<FichaDto>(TypeAdapter) : null;
            ContratoDto contrato = null;
            ClavePercepcionIrpfDto clave = null;
            SubClavePercepcionIrpfDto subClave = null;
            int? duracionContratoMeses = null;
            int? duracionContratoDias = null;
            bool contratoTiempoParcial = false;
            // When no ficha is found, the contract fields stay null and part-time stays false.
            if (fichaDto != null)
            {
                contrato = fichaDto.DatosContrato.Contrato;
                clave = fichaDto.DatosIrpf.ClavePercepcionIrpf;
                subClave = fichaDto.DatosIrpf.SubClavePercepcionIrpf;
                duracionContratoMeses = fichaDto.DatosContrato.DuracionContratoMeses;
                duracionContratoDias = fichaDto.DatosContrato.DuracionContratoDias;
                contratoTiempoParcial = fichaDto.DatosContrato.ContratoTiempoParcial;
            }
            AcumuladoIRPFDto aid = new AcumuladoIRPFDto() { Anyo = anyo, Mes = mes, IdTrabajador = idTrabajador, IdFicha = idFicha,
                Trabajador = trabajadorDto,
                Contrato = contrato,
                DuracionContratoMeses = duracionContratoMeses,
                DuracionContratoDias = duracionContratoDias,
                ContratoTiempoParcial = contratoTiempoParcial
            };
            return aid;
        }
        #endregion
    }
}
