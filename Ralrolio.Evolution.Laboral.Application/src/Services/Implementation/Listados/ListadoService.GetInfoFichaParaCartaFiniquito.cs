/*
 * Loads one record by id as a single projected query and copies its contract codes, start and end
 * dates, number, tariff, part-time flag and leaving cause into a flat DTO, formatting dates and
 * codes as text along the way.
 */
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Never returns null: a non-positive id or an id with no match yields a blank DTO.
        /// </summary>
        public FichaListDto GetInfoFichaParaCartaFiniquito(int idFicha)
        {
            var resultado = new FichaListDto();

            if (idFicha <= 0)
                return resultado;


            // The anonymous projection runs inside the query, so only these columns are read;
            // FirstOrDefault gives null when nothing matches.
            var dato = this.RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha>().Where(f => f.Id == idFicha).Select(f => new
            {
                f.Id,
                f.Categoria,
                Contrato = f.DatosContrato.Contrato.Codigo,
                DescripcionContrato = f.DatosContrato.Contrato.Descripcion,
                CodigoContrato = f.DatosContrato.Contrato.Codigo,
                ModalidadContrato = f.DatosContrato.Contrato.Modalidad,
                f.DatosContrato.FechaAlta,
                f.DatosContrato.FechaBaja,
                f.Numero,
                f.DatosContrato.DatosContratoAfiliacion.RegimenSS,
                f.DatosContrato.Tarifa,
                f.DatosContrato.ContratoTiempoParcial,
                MotivoBaja = f.DatosContrato.DatosBaja.Causa,
                f.DatosContrato.DatosBaja.IncluirNominaEnCartaFiniquito

            }).FirstOrDefault();

            if (dato == null)
                return resultado;


            resultado.Id = dato.Id;
            resultado.Categoria = dato.Categoria;
            // The contract code is zero-padded to three digits, so 5 becomes "005" and 123 stays
            // "123".
            resultado.Contrato = dato.Contrato.ToString("000");
            resultado.DescripicionContrato = dato.DescripcionContrato;
            resultado.CodigoContrato = dato.CodigoContrato;
            // A null modality leaves the DTO's field at its default.
            if (dato.ModalidadContrato != null)
                resultado.ModalidadContrato = dato.ModalidadContrato.ToString();

            // The start date is required here: a null value makes .Value throw
            // InvalidOperationException.
            resultado.FechaAlta = dato.FechaAlta.Value.ToString("dd/MM/yyyy");

            // The termination date stays empty when the file has none recorded.
            if (dato.FechaBaja.HasValue)
                resultado.FechaBaja = dato.FechaBaja.Value.ToString("dd/MM/yyyy");
            resultado.Numero = dato.Numero;
            // Tariff text is built only when both the social security regime and the tariff are
            // present; otherwise it is an empty string.
            resultado.Tarifa = dato.RegimenSS != null && dato.Tarifa.HasValue ? Ralrolio.Evolution.Laboral.Domain.Business.Helpers.TarifaToStringInListHelper.GetTarifa(dato.RegimenSS, dato.Tarifa) : string.Empty;
            resultado.TiempoParcial = dato.ContratoTiempoParcial;
            resultado.MotivoBaja = dato.MotivoBaja;
            resultado.IncluirNominaEnCartaFiniquito = dato.IncluirNominaEnCartaFiniquito;
            return resultado;


        }
    }
}
