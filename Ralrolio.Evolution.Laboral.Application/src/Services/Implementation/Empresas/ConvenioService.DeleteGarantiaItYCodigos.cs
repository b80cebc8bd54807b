/*
 * Handles several convenio tasks through the shared RepositoryFactory. It deletes an agreement's
 * IT guarantees together with their lines, lists master salary concepts with codes 131 to 137 as
 * DTOs that carry only the code, and finds a master agreement by its code. It also renames
 * agreements that share an old code, but only where their social security agreement has the given
 * id.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Application;
using AutoMapper.QueryableExtensions;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;
using System.Linq.Expressions;
using AutoMapper;
using System.Data;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
	public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>,
		IConvenioService
	{

		#region Private methods


		/// <summary>
		/// Gathers every line id and guarantee id first, then deletes them in two passes, so the
		/// removals run over plain id lists rather than the entity's collections.
		/// </summary>
		private void DeleteGarantiaIt(Convenio entity)
		{
			List<int> garantiasIt = new List<int>();
			List<int> lineasGarantiasIt = new List<int>();

			// A null GarantiasIt collection deletes nothing.
			if (entity.GarantiasIt != null)
			{
				foreach (GarantiaIT garantiaIt in entity.GarantiasIt.ToList())
				{

					// A guarantee with null or empty Lineas adds no line ids, but the guarantee
					// itself is still deleted.
					IList<int> myLineasGarantiasIt = garantiaIt.Lineas != null && garantiaIt.Lineas.Count > 0 ?
						garantiaIt.Lineas.Select(x => x.Id).ToList() :
						new List<int>();

					if (myLineasGarantiasIt.Count > 0)
						lineasGarantiasIt.AddRange(myLineasGarantiasIt);

					garantiasIt.Add(garantiaIt.Id);

				}

				// All line ids are deleted before any guarantee id.
				foreach (int lineaGarantiaItId in lineasGarantiasIt)
				{
					RepositoryFactory.Delete<LineaGarantiaIt>(lineaGarantiaItId);
				}

				foreach (int garantiaItId in garantiasIt)
				{
					RepositoryFactory.Delete<GarantiaIT>(garantiaItId);
				}

			}


		}

		#endregion

		#region Public Methods

		public IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales()
		{
			// Both bounds are inclusive, so 131 and 137 are kept and 138 is not, and only master
			// rows (EsMaestro) qualify.
			var conceptosSalarialesTemp = (from cod in RepositoryFactory.GetAll<ConceptoSalarial>()
								   where cod.Codigo >= 131
								   where cod.Codigo <= 137
								   where cod.EsMaestro == true
								   select new
								   {
									   Codigo = cod.Codigo
								   }).ToList();

			// Only Codigo is copied, so the DTO's other fields keep their defaults.
			List<ConceptoSalarialDto> conceptosSalariales = new List<ConceptoSalarialDto>();
			foreach (var item in conceptosSalarialesTemp)
			{
				var dto = new ConceptoSalarialDto();
				dto.Codigo = item.Codigo;
				conceptosSalariales.Add(dto);
			}

			return conceptosSalariales.ToList();
		}

		public ConvenioMaestroDto GetConvenioByCodigo(string codigo)
		{
			// Takes the first exact code match and returns null when there is none.
			ConvenioMaestro entity = RepositoryFactory.GetAll<ConvenioMaestro>().FirstOrDefault(c => c.Codigo == codigo);
			return entity == null ? null : entity.ProjectedAs<ConvenioMaestroDto>(TypeAdapter);
		}

		public void UpdateCodigoOfConvenios(string oldCodigo, string newCodigo, ConvenioSeguridadSocialDto convenioSeguridadSocial)
		{
			//-> Recuperamos los convenios con codigo que queremos actualizar
			IList<Convenio> convenios = RepositoryFactory.GetAll<Convenio>()
											.Where(c => c.Codigo == oldCodigo)
											.ToList();

			//-> Iteramos los convenios y para los que el convenioSegSocial coincida, modificamos el codigo
			foreach (Convenio convenio in convenios)
			{
				// If either side is null the agreement is left unchanged, so a null DTO renames
				// nothing.
				if (convenio.ConvenioSeguridadSocial != null && convenioSeguridadSocial != null)
				{
					if (convenio.ConvenioSeguridadSocial.Id == convenioSeguridadSocial.Id)
					{
						convenio.Codigo = newCodigo;
						RepositoryFactory.SaveOrUpdate(convenio);
					}
				}
			}
		}

		#endregion
	}
}
