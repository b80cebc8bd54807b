/*
 * Describes a maritime zone: a code, a fishing modality and the fishing zones it spans, mapped
 * through MapFrom to ZonaMaritima. Zona is not stored; it is derived from the text of the first
 * fishing zone. ToString and Descripcion both build labels from the code, the modality and each
 * fishing zone's description with its direction prefix removed. AggregatesHasChanges reports child
 * changes from the fishing zones, and the constructor attaches collection-change handling to the
 * initial collection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Specialized;
using System.Linq;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa una Zona Marítima.                
    /// </summary>
    [MapFrom(typeof(ZonaMaritima))]
    public class ZonaMaritimaDto : BaseDto
    {
        private Int32 codigo;        
        private ObservableCollection<ZonaPescaDto> zonasPesca;
        private ModalidadPescaDto modalidadPesca;
        
        /// <summary>
		/// Constructor.
		/// </summary>
        public ZonaMaritimaDto() : base()
        {
            this.ZonasPesca = new ObservableCollection<ZonaPescaDto>();
			// The NotifyCollectionChanged handler is attached only to the collection created here.
			// A collection assigned later through the ZonasPesca setter gets no such subscription.
			this.ZonasPesca.CollectionChanged += new NotifyCollectionChangedEventHandler(this.NotifyCollectionChanged);
        }

        /// <summary>
        /// Código
        /// </summary>
        [IsRequired]
        public Int32 Codigo
        {
            get { return this.codigo; }
            set
            {
                if (value != this.codigo)
                {
                    this.codigo = value;
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }

        /// <summary>
        /// Zonas de pesca
        /// </summary>
        public ObservableCollection<ZonaPescaDto> ZonasPesca
        {
            get { return this.zonasPesca; }
            set { this.zonasPesca = value; }
        }

        /// <summary>
        /// Modalidades de pesca
        /// </summary>
        public ModalidadPescaDto ModalidadPesca
        {
            get { return this.modalidadPesca; }
            set
            {
                if (value != this.modalidadPesca)
                {
                    this.modalidadPesca = value;
                    this.NotifyOfPropertyChange(() => this.ModalidadPesca);
                }
            }
        }

        /// <summary>
        /// Zona
        /// </summary>
        public ZonaEnum? Zona
        {
            get
            {
                ZonaEnum? _result = null;

                if (this.ZonasPesca != null && this.ZonasPesca.Count > 0)
                {
                    // Reads the ToString text of the first fishing zone; only that element decides
                    // the result.
                    var temp = this.ZonasPesca.FirstOrDefault().ToString();

                    // Text containing "Norte" yields Norte; otherwise text containing "Este"
                    // yields Suroeste, and any other text yields Sureste. A null or empty
                    // collection leaves the result null.
                    if (temp.Contains("Norte"))
                        _result = ZonaEnum.Norte;
                    else if (temp.Contains("Este"))
                        _result = ZonaEnum.Suroeste;
                    else
                        _result = ZonaEnum.Sureste;
                }

                return _result;
            }
        }

        /// <summary>
        /// Indica si hubo o no cambios en la entidad DTO Principal.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                // Returns false for a null or empty collection, and true when any fishing zone
                // reports HasChangesWithAggregates.
                return this.ZonasPesca != null && this.ZonasPesca.Any(x => x.HasChangesWithAggregates);
            }
        }

        /// <summary>
        /// Sobrecarga de impresión
        /// </summary>
        /// <returns>Cadena con impresión</returns>       
		public override string ToString()
		{
            string descZonasPesca = string.Empty;

            foreach (var item in ZonasPesca)
            {
                // Strips the prefixes "Norte - ", "Este - " and "Sur - " and ends each entry with
                // ". ". For example, Codigo 4, no modality and a single zone described "Norte -
                // Cantabrico" give "4: Cantabrico. ".
                descZonasPesca = descZonasPesca + item.Descripcion.Replace("Norte - ", "").Replace("Este - ", "").Replace("Sur - ", "") + ". ";
            }

            return Codigo.ToString()+(ModalidadPesca!=null? " -- "+ModalidadPesca.ToString():string.Empty) + ": " + descZonasPesca;
		}

        /// <summary>
        /// Descripcion
        /// </summary>
        public string Descripcion
        {
            get
            {
                // This first string is used only to measure length. It joins the code, the zone
                // and the modality text cut by SubstringSafe(0, 50) to decide whether "..."
                // follows the modality.
                string modali = this.Codigo + " - " + this.Zona + (ModalidadPesca != null ? " -- " + ModalidadPesca.ToString().SubstringSafe(0, 50) : string.Empty);

                string comp = string.Empty;
                if (modali.Length > 50)
                {
                    comp = "...";
                }

                // A null Zona concatenates as an empty string. The ": " separator is added only
                // when a modality is present.
                string descripcionModalidad = this.Codigo + " - " + this.Zona + (ModalidadPesca != null ? " -- " + ModalidadPesca.ToString().SubstringSafe(0, 50) + comp + ": " : string.Empty);

                string descZonasPesca = string.Empty;

                foreach (var item in ZonasPesca)
                {
                    descZonasPesca = descZonasPesca + item.Descripcion.Replace("Norte - ", "").Replace("Este - ", "").Replace("Sur - ", "") + ". ";
                }

                return descripcionModalidad + descZonasPesca;
            }
        }

    }
}
