/*
 * Client-side implementation of IPlantillaVariacionService that forwards operations on
 * mass-variation templates and on individual variations through the Invoke helper of
 * RemoteBaseService. Every method wraps a call to the same-named interface method in a lambda and
 * passes its arguments without conversion or checks. It then returns the result Invoke gives back.
 * The class keeps no state of its own, so calls do not depend on one another.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// The generic arguments pair the domain entity PlantillaVariacionMasiva with its DTO and the
    /// interface type that Invoke calls through.
    /// </summary>
    public class RemotePlantillaVariacionService : RemoteBaseService<PlantillaVariacionMasiva, PlantillaVariacionMasivaDto, IPlantillaVariacionService>, IPlantillaVariacionService
    {
        public RemotePlantillaVariacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// These parameterless creation methods get the new concept or template DTO back from
        /// Invoke instead of building it locally.
        /// </summary>
        public ConceptoMaestroPlantillaVariacionMasivaDto CreateConceptoPlantillaVariacionMasiva() {
            return Invoke<IPlantillaVariacionService, ConceptoMaestroPlantillaVariacionMasivaDto>(p => p.CreateConceptoPlantillaVariacionMasiva());
        }
        
        public PlantillaVariacionMasivaDto CreatePlantillaVariacionMasiva() {
            return Invoke<IPlantillaVariacionService, PlantillaVariacionMasivaDto>(p => p.CreatePlantillaVariacionMasiva());
        }

        public IList<PlantillaVariacionMasivaDto> GetAllPlantillas() {
            return Invoke<IPlantillaVariacionService, IList<PlantillaVariacionMasivaDto>>(p => p.GetAllPlantillas());
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros() {
            return Invoke<IPlantillaVariacionService, IList<ConceptoSalarialDto>>(p => p.GetConceptosSalarialesMaestros());
        }

        /// <summary>
        /// Unlike the units, bases and IT variants, this method takes the amount as a decimal. The
        /// others receive amounts and dates as strings and forward them unparsed.
        /// </summary>
        public string IntroducirVariacion(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, decimal importe, int anyo, int mes, ClaveCalculoConceptoSalarial clave)
        {
            return Invoke<IPlantillaVariacionService, string>(p => p.IntroducirVariacion(codigoEmpresa, codigoTrabajador, numeroFicha, codigoConcepto, importe, anyo, mes, clave));
        }

        public string IntroducirVariacionBases(string codigoEmpresa, string codigoTrabajador, int numeroFicha, TipoConceptoBasesEnum concepto, string importe, int anyo, int mes) {
            return Invoke<IPlantillaVariacionService, string>(p => p.IntroducirVariacionBases(codigoEmpresa, codigoTrabajador, numeroFicha, concepto, importe, anyo, mes));
        }

        /// <summary>
        /// The dias list is forwarded as given; an empty or null list is not filtered here.
        /// </summary>
        public string IntroducirVariacionDiaHora(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias) {
            return Invoke<IPlantillaVariacionService, string>(p => p.IntroducirVariacionDiaHora(codigoEmpresa, codigoTrabajador, numeroFicha, anyo, mes, tipo, dias));
        }

        /// <summary>
        /// Dates, flags and the IT percentage all arrive as strings and are forwarded unchanged;
        /// none of them is parsed or validated in this method.
        /// </summary>
        public string IntroducirVariacionPeriodoIT(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoSituacionPeriodoEnum tipoSituacionPeriodoEnum, string fechaInicio, string fechaBaja, string fechaAlta, string recaida, string sinPrestacion, string pagoDirecto, string hospitalizacion, string porcentajeIT) {
            return Invoke<IPlantillaVariacionService, string>(p => p.IntroducirVariacionPeriodoIT(codigoEmpresa, codigoTrabajador, numeroFicha, anyo, mes, tipoSituacionPeriodoEnum, fechaInicio, fechaBaja, fechaAlta, recaida, sinPrestacion, pagoDirecto, hospitalizacion, porcentajeIT));
        }

        public string IntroducirVariacionUnidades(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, string unidades, string importe, int anyo, int mes) {
            return Invoke<IPlantillaVariacionService, string>(p => p.IntroducirVariacionUnidades(codigoEmpresa, codigoTrabajador, numeroFicha, codigoConcepto, unidades, importe, anyo, mes));
        }

        /// <summary>
        /// Uses the Invoke overload with only the interface type argument, since there is no result
        /// to return.
        /// </summary>
        public void SavePlantillaVariacionMasiva(PlantillaVariacionMasivaDto dto) {
            Invoke<IPlantillaVariacionService>(p => p.SavePlantillaVariacionMasiva(dto));
        }
    }
}
