/*
 * Reads salary concepts, period types, IRPF calculation data, leave causes and worker codes for
 * the worker service. Each method queries RepositoryFactory.GetAll and usually projects entities
 * to DTOs through TypeAdapter. The methods share no state and can be called in any order. Most
 * list methods return an empty list rather than null when there is nothing to return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
	{
		

		/// <summary>
		/// With a convenio, returns the salary concepts of the Convenio whose Id equals the given
		/// object's Id. With null, returns the concepts of every convenio, made unique by Codigo,
		/// so two convenios sharing code "X1" yield a single "X1" entry.
		/// </summary>
		public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioByEntity(ConvenioEmpresa convenio)
		{
			IList<ConceptoSalarialConvenioDto> ret = null;
			if (convenio != null)
			{
				var conceptos = RepositoryFactory.GetAll<Domain.Entities.Empresas.Convenios.Convenio>()
					.Where(c => c.Id == convenio.Id)
					.SelectMany(c=>c.ConceptosSalariales)
					.ToList();

				ret = conceptos.ProjectedAsCollection<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto>(TypeAdapter);
			}
			else
			{
				var conceptos = RepositoryFactory.GetAll<Domain.Entities.Empresas.Convenios.Convenio>()
				                                 .SelectMany(c=>c.ConceptosSalariales)
				                                 .DistinctBy(x=>x.Codigo).ToList();
				
				ret = conceptos.ProjectedAsCollection<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto>(TypeAdapter);
			}
			// Callers always receive a list, never null.
			if (ret == null) ret = new List<ConceptoSalarialConvenioDto>();
			return ret;
		}

		/// <summary>
		/// An id of zero short-circuits to an empty list without querying. Otherwise the result
		/// holds the worker concepts of the matching ficha, which is empty if no ficha has that id.
		/// </summary>
		public IList<ConceptoSalarialTrabajadorDto> GetConceptosSalarialesDeFicha(int idFicha)
		{
			if (idFicha == 0) return new List<ConceptoSalarialTrabajadorDto>();
         
            var conceptos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Ficha>()
				.Where(f=>f.Id==idFicha)
                .SelectMany(c => c.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                .ToList();
			if (conceptos == null) return new List<ConceptoSalarialTrabajadorDto>();

            var retorno = conceptos.ProjectedAsCollection<ConceptoSalarialTrabajador, ConceptoSalarialTrabajadorDto>(TypeAdapter);
            return retorno;
		}

        /// <summary>
        /// Orders period types with the quarterly codes 1T, 2T, 3T and 4T first, then every type
        /// whose code does not end in "T", in repository order. For example, codes "2T", "M01",
        /// "1T", "3T", "4T" come back as 1T, 2T, 3T, 4T, M01.
        /// </summary>
        public IList<Evolution.Application.Dto.Empresas.TipoPeriodoDto> GetAllTiposPeriodo()
        {
            var tipos= RepositoryFactory.GetAll<Evolution.Domain.Entities.Empresas.TipoPeriodo>().ProjectedAsCollection<Evolution.Domain.Entities.Empresas.TipoPeriodo , Evolution.Application.Dto.Empresas.TipoPeriodoDto>(TypeAdapter);

            var primero = tipos.Where(p => p.Codigo.Equals("1T")).FirstOrDefault();
            var segundo = tipos.Where(p => p.Codigo.Equals("2T")).FirstOrDefault();
            var tercero = tipos.Where(p => p.Codigo.Equals("3T")).FirstOrDefault();
            var cuarto = tipos.Where(p => p.Codigo.Equals("4T")).FirstOrDefault();

            IList<Evolution.Application.Dto.Empresas.TipoPeriodoDto> tpList = new List<Evolution.Application.Dto.Empresas.TipoPeriodoDto>();

            tpList.Add(primero);
            tpList.Add(segundo);
            tpList.Add(tercero);
            tpList.Add(cuarto);


            // Codes ending in "T" are skipped here because the four quarters were already placed
            // at the head of the list.
            foreach (var t in tipos)
            {
                if (!t.Codigo.EndsWith("T"))
                    tpList.Add(t);

            }

            IList<Evolution.Application.Dto.Empresas.TipoPeriodoDto> ret = tpList;

            return ret;
        }


    

        /// <summary>
        /// Returns every stored IRPF calculation row for the ficha in the given year, one per
        /// stored month.
        /// </summary>
        public IList<DatosCalculoIRPFDto> GetAllImportesCalculadosIrpfDeFicha(int idFicha,int ejercicio)
        {
            var tipos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Irpf.DatosCalculoIRPF>().Where(d => d.IdFicha==idFicha && d.ANYO==ejercicio).ToList();

            if (tipos == null) return new List<DatosCalculoIRPFDto>();

            var retorno = tipos.ProjectedAsCollection<Domain.Entities.Trabajadores.Irpf.DatosCalculoIRPF, DatosCalculoIRPFDto>(TypeAdapter);
            return retorno;
        }

        /// <summary>
        /// Returns the stored IRPF data for one ficha, year and month.
        /// </summary>
        public DatosCalculoIRPFDto GetDatosCalculoIRPFDeFicha(int idFicha, int ejercicio, int mes)
        {
            var tipo = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Irpf.DatosCalculoIRPF>().Where(d => d.IdFicha == idFicha && d.ANYO == ejercicio && d.Mes==mes).FirstOrDefault();

            if (tipo != null) return tipo.ProjectedAs<DatosCalculoIRPFDto>(TypeAdapter);


            // When no row is stored, a default built by the factory for that year is returned
            // instead, with Mes set to the requested month, so callers always get an object.
            var def = DatosCalculoIRPFFactory.CreateDatosCalculoIRPF(ejercicio);
            var retorno = def.ProjectedAs<DatosCalculoIRPFDto>(TypeAdapter);
            retorno.Mes = mes;
            return retorno;
            
        }

    	/// <summary>
    	/// Ids of zero or below return an empty string. An id with no matching ficha returns null
    	/// from FirstOrDefault.
    	/// </summary>
    	public string GetCausaBaja(int idFicha)
    	{
    		if (idFicha<=0) return string.Empty;
    		return RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Ficha>()
    		                            .Where(f => f.Id == idFicha)
    		                            .Select(f => f.DatosContrato.DatosBaja.Causa).FirstOrDefault();
    	}
		
        /// <summary>
        /// Suggests the next worker code for a laboral company by taking the highest purely numeric
        /// existing code and adding one. Empty and non-numeric codes are ignored, so codes "7",
        /// "A12", "" and "15" give "16". With no numeric codes the result is "1".
        /// </summary>
        public string GetNextCodigoTrabajador(int idEmpresaLaboral)
        {
            var traba = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Empresa.Id == idEmpresaLaboral).Select(t=>t.CodigoTrabajador).ToList();
            int mayorEncontrado = 0;
            if (traba != null)
            {
                foreach (var item in traba)
                {
                    int mayor;
                    if (string.IsNullOrEmpty(item)) continue;
                    if (int.TryParse(item, out mayor))
                    {
                        if (mayor > mayorEncontrado) mayorEncontrado = mayor;
                    }
                }
            }
            mayorEncontrado++;
            string codigoNuevo = mayorEncontrado.ToString();
            //Mientras exista:
         	while (traba.Any(codigo => codigoNuevo.Equals(codigo)))
            {
                codigoNuevo = codigoNuevo.Safe().PadLeft(48);
                if (codigoNuevo.Length >= 8) break;
            }

            return codigoNuevo;
        }

        /// <summary>
        /// Checks for an exact, case-sensitive match among the codes of workers whose
        /// Empresa.Empresa.Id equals idEmpresa. This filter is one level deeper than the one in
        /// GetNextCodigoTrabajador, which compares Empresa.Id.
        /// </summary>
        public bool ExisteCodigoTrabajador(int idEmpresa, string codigo)
        {
            var trabas = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Empresa.Empresa.Id == idEmpresa).Select(t => t.CodigoTrabajador).ToList();
         
            return trabas.Contains(codigo);

        }
     



       

       
	}
}
