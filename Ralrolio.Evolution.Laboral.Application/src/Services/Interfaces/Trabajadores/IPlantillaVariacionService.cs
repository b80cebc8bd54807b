/*
 * Declares the contract for mass variation templates on top of
 * IBaseService<PlantillaVariacionMasivaDto>, plus methods that enter single variations. The Create
 * methods return a new template and a new concept entry, SavePlantillaVariacionMasiva takes a
 * template DTO, and master salary concepts come from GetConceptosSalarialesMaestros. Each
 * Introducir method identifies its target by company code, worker code, numeroFicha, year and
 * month, and returns a string.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IPlantillaVariacionService : IBaseService<PlantillaVariacionMasivaDto>,
       ITransientDependency
    {
        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros();

        IList<PlantillaVariacionMasivaDto> GetAllPlantillas();

        PlantillaVariacionMasivaDto CreatePlantillaVariacionMasiva();

        ConceptoMaestroPlantillaVariacionMasivaDto CreateConceptoPlantillaVariacionMasiva();

        void SavePlantillaVariacionMasiva(PlantillaVariacionMasivaDto dto);

        /// <summary>
        /// Takes the amount as a decimal together with a ClaveCalculoConceptoSalarial. The units
        /// and bases variants instead receive their amounts as strings.
        /// </summary>
        string IntroducirVariacion(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, decimal importe, int anyo, int mes, ClaveCalculoConceptoSalarial clave);

        string IntroducirVariacionUnidades(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, string unidades, string importe, int anyo, int mes);

        /// <summary>
        /// Identifies the concept by TipoConceptoBasesEnum rather than a concept code string.
        /// </summary>
        string IntroducirVariacionBases(string codigoEmpresa, string codigoTrabajador, int numeroFicha, TipoConceptoBasesEnum concepto, string importe, int anyo, int mes);

        /// <summary>
        /// The dates, recaida, the sinPrestacion, pagoDirecto and hospitalizacion values and
        /// porcentajeIT all arrive as strings, so their text format is part of this contract.
        /// </summary>
        string IntroducirVariacionPeriodoIT(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoSituacionPeriodoEnum tipoSituacionPeriodoEnum, string fechaInicio, string fechaBaja, string fechaAlta, string recaida, string sinPrestacion, string pagoDirecto, string hospitalizacion, string porcentajeIT);

        /// <summary>
        /// Takes a TipoDiaYHoraEnum and a list of DiaVariacionDto instead of a single amount.
        /// </summary>
        string IntroducirVariacionDiaHora(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias);
    }
}
