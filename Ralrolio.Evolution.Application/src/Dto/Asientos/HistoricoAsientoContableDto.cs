using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    /// <summary>
    /// Marks HistoricoAsientoContable as the source type this DTO is mapped from.
    /// </summary>
    [MapFrom(typeof(HistoricoAsientoContable))]
    public class HistoricoAsientoContableDto : BaseDto
    {
        /// <summary>
        /// Backing fields for the notifying properties below; each is written only through its
        /// setter so the change notification is never skipped.
        /// </summary>
        private bool isSelected;
        private string cifEmpresa;
        private string codigoEmpresa;
        private string nombreEmpresa;
        private EstadoEmpresaEnlaceContableEnum estado;
        private int idEmpresa;
        public HistoricoAsientoContableDto()
        {

        }

        /// <summary>
        /// Selection flag kept on the DTO itself, so it is not part of the mapped source data.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        public string CifEmpresa
        {
            get { return cifEmpresa; }
            set
            {
                cifEmpresa = value;
                this.NotifyOfPropertyChange(() => this.CifEmpresa);
            }
        }

        public string CodigoEmpresa
        {
            get { return codigoEmpresa; }
            set
            {
                codigoEmpresa = value;
                this.NotifyOfPropertyChange(() => this.CodigoEmpresa);
            }
        }

        public string NombreEmpresa
        {
            get { return nombreEmpresa; }
            set
            {
                nombreEmpresa = value;
                this.NotifyOfPropertyChange(() => this.NombreEmpresa);
            }
        }
        /// <summary>
        /// Read-only, derived from FechaPeriodo; setting FechaPeriodo notifies only FechaPeriodo,
        /// not Mes or Trimestre. An unset FechaPeriodo is DateTime.MinValue, whose Month is 1.
        /// </summary>
        public int Mes
        {
           get { return FechaPeriodo.Month; }
        }
        public EstadoEmpresaEnlaceContableEnum Estado
        {
            get { return estado; }
            set
            {
                estado = value;
                this.NotifyOfPropertyChange(() => this.Estado);
            }
        }

        public int IdEmpresa
        {
            get { return idEmpresa; }
            set
            {
                idEmpresa = value;
                this.NotifyOfPropertyChange(() => this.IdEmpresa);
            }
        }

        private DateTime fechaPeriodo;
        /// <summary>
        /// Only the month of this date is used here, through Mes and Trimestre.
        /// </summary>
        public DateTime FechaPeriodo
        {
            get { return fechaPeriodo; }
            set
            {
                fechaPeriodo = value;
                this.NotifyOfPropertyChange(() => this.FechaPeriodo);
            }
        }

        private System.Collections.Generic.IList<AsientoContableDto> asientos;
        /// <summary>
        /// Holds the entries of the period; stays null until assigned, and the list is stored as
        /// passed in.
        /// </summary>
        public System.Collections.Generic.IList<AsientoContableDto> Asientos
        {
            get { return asientos; }
            set
            {
                asientos = value;
                this.NotifyOfPropertyChange(() => this.Asientos);
            }
        }

        /// <summary>
        /// Maps Mes to a translated quarter label: for example, a FechaPeriodo in May gives Mes 5,
        /// so the "SegundoTrimestre" label is translated and returned.
        /// </summary>
        public string Trimestre
        {
            get
            {
                switch (Mes)
                {
                    case 1:
                    case 2:
                    case 3:
                        return ResourceProviderFactory.TranslateLabel("PrimerTrimestre");
                    case 4:
                    case 5:
                    case 6:
                        return ResourceProviderFactory.TranslateLabel("SegundoTrimestre");
                    case 7:
                    case 8:
                    case 9:
                        return ResourceProviderFactory.TranslateLabel("TercerTrimestre");
                    case 10:
                    case 11:
                    case 12:
                        return ResourceProviderFactory.TranslateLabel("CuartoTrimestre");
                    // DateTime.Month is always 1 to 12, so this branch cannot be reached from Mes.
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
