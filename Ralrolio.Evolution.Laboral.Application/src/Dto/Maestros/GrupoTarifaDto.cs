/*
 * Carries a tariff group's year, starting month, optional regime id and names, and its limits, for
 * mapping from the GrupoTarifa entity. Each property setter stores a value and raises a change
 * notification only when the value differs. The matching Set methods write the backing field
 * without any notification. Pending changes are reported when the base reports them or any limit
 * does.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
	[MapFrom(typeof(GrupoTarifa))]
	public class GrupoTarifaDto : BaseDto, IGrupoTarifaDto
	{
		#region Propiedades

		private string nombreRegimen;
		private string nombreRegimenCompleto;
		private int anyo;
		private int mesInicioAplicacion;
		private Nullable<int> regimenId;
		private ObservableCollection<LimiteGrupoTarifaDto> limites;
 

		#endregion

		#region Constructores

		public GrupoTarifaDto()
		{
		}

		#endregion

		#region Propiedades

		public string NombreRegimen
		{
			get { return nombreRegimen; }
			set
			{
				if (value != nombreRegimen)
				{
					nombreRegimen = value;
					NotifyOfPropertyChange(() => NombreRegimen);
				}
			}
		}

		public string NombreRegimenCompleto
		{
			get { return nombreRegimenCompleto; }
			set
			{
				if (value != nombreRegimenCompleto)
				{
					nombreRegimenCompleto = value;
					NotifyOfPropertyChange(() => NombreRegimenCompleto);
				}
			}
		}

		[Range(1, 9999), IsRequired]
		public int Anyo
		{
			get { return anyo; }
			set
			{
				if (value != anyo)
				{
					anyo = value;
					NotifyOfPropertyChange(() => Anyo);
				}
			}
		}

		/// <summary>
		/// Writes the field directly, skipping both the equality check and the change notification
		/// that the Anyo setter performs.
		/// </summary>
		public void SetAnyo(int anyo)
		{
			this.anyo = anyo;
		}

		[IsRequired, Range(1, 12)]
		public int MesInicioAplicacion
		{
			get { return mesInicioAplicacion; }
			set
			{
				if (value != mesInicioAplicacion)
				{
					mesInicioAplicacion = value;
					NotifyOfPropertyChange(() => MesInicioAplicacion);
				}
			}
		}

		public void SetMesInicioAplicacion(int mesInicioAplicacion)
		{
			this.mesInicioAplicacion = mesInicioAplicacion;
		}

		/// <summary>
		/// A null regime id passes this range check, while a negative value such as -1 fails it.
		/// </summary>
		[Range(0, Int32.MaxValue), IsRequired]
		public Nullable<int> RegimenId
		{
			get { return regimenId; }
			set
			{
				if (value != regimenId)
				{
					regimenId = value;
					NotifyOfPropertyChange(() => RegimenId);
				}
			}
		}

		public void SetRegimenId(int regimenId)
		{
			this.regimenId = regimenId;
		}

		[ExplicitExpansion]
		public virtual ObservableCollection<LimiteGrupoTarifaDto> Limites
		{
			get { return limites; }
			set
			{
				// Compares references, so assigning a different collection with the same items
				// still raises a notification.
				if (value != limites)
				{
					limites = value;
					NotifyOfPropertyChange(() => Limites);
				}
			}
		}

		/// <summary>
		/// Copies the items into a new collection, so later changes to the passed list are not seen
		/// here; a null list throws ArgumentNullException, and no notification is raised.
		/// </summary>
		public void SetLimites(IList<LimiteGrupoTarifaDto> limites)
		{
			this.limites = new ObservableCollection<LimiteGrupoTarifaDto>(limites);
		}

		#endregion

		/// <summary>
		/// When Limites is set, every limit is queried for pending changes.
		/// </summary>
		public override bool AggregatesHasChanges
		{
			get
			{
				// A null Limites counts as no pending limit changes.
				return base.AggregatesHasChanges ||
					   (Limites != null && Limites.Any(x => x.HasChangesWithAggregates));
			}
		}

		public override string ToString()
		{
			// Without a regime id the name is left out; for example, Anyo 12 and
			// MesInicioAplicacion 4 give "Grupo de Tarifa 12 - 4".
			if (!RegimenId.HasValue)
			{
				return string.Format("Grupo de Tarifa {0} - {1}", Anyo, MesInicioAplicacion);
			}

			return string.Format("Grupo de Tarifa {0} - {1} - {2}", Anyo, MesInicioAplicacion, NombreRegimen);
		}
	}
}
