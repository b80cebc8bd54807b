/*
 * Manages mass-variation templates and records payroll variations for one employee file from plain
 * text inputs, such as cell values from a spreadsheet. Template methods map between entities and
 * DTOs through the repository factory and the type adapter, and keep a template's master salary
 * concepts in step with a DTO. Each Introducir* method finds the employee by employee code and
 * company code, then the file by its number, and checks its inputs. It then builds a variation DTO
 * and passes it to an ITrabajadorService taken from the static container. Problems come back as
 * Spanish message strings rather than exceptions. The salary-concepts service is resolved on a
 * background task that starts in the constructor, and every read of it waits for that task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public class PlantillaVariacionService : BaseService<PlantillaVariacionMasiva, PlantillaVariacionMasivaDto>, IPlantillaVariacionService 
    {
        /// <summary>
        /// Backing field for RepositoryFactory; every query in this class reads it through that
        /// property.
        /// </summary>
        private IRepositoryFactory _repositoryFactory;
        private ITypeAdapter _typeAdapter;
        private IConceptosSalarialesService _conceptosSalarialesService;
        /// <summary>
        /// Started by the constructor and waited on by the ConceptosSalarialesService getter. If
        /// the resolve inside it throws, each later Wait rethrows that failure wrapped in an
        /// AggregateException.
        /// </summary>
        private Task _cargaConceptosTask;
        /// <summary>
        /// All four dependencies go to the base service. The background task starts here, so
        /// resolving the concepts service can overlap with whatever the caller does before it first
        /// needs the concept list.
        /// </summary>
        public PlantillaVariacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // The concept service is resolved on a background task; ConceptosSalarialesService
            // waits for that task before it returns the service.
            _cargaConceptosTask = Task.Run(() => CargaConceptosSalarialesService());
        }

        /// <summary>
        /// Unity fills this by property injection once the constructor has run. The constructor's
        /// background task does not depend on it, because it resolves through the static
        /// ContainerBootstrapper.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory
        {
            get { return _repositoryFactory; }
            set { _repositoryFactory = value; }
        }

        [Dependency]
        public ITypeAdapter TypeAdapter
        {
            get { return _typeAdapter; }
            set { _typeAdapter = value; }
        }

        
        

        /// <summary>
        /// The getter blocks the calling thread until the background resolve finishes. The setter
        /// does not wait, so the task can assign the field from inside itself without waiting on
        /// its own completion; in this class only that task calls the setter.
        /// </summary>
        private IConceptosSalarialesService ConceptosSalarialesService
        {
            get { _cargaConceptosTask.Wait(); return _conceptosSalarialesService; }
            set { _conceptosSalarialesService = value; }
        }

        /// <summary>
        /// The first call can block while the background resolve is still running.
        /// </summary>
        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros()
        {
            return ConceptosSalarialesService.GetConceptosSalarialesMaestro();
        }
        /// <summary>
        /// ToList loads every template before mapping, so each stored template becomes one DTO in
        /// the result.
        /// </summary>
        public IList<PlantillaVariacionMasivaDto> GetAllPlantillas()
        {
            var list = RepositoryFactory.GetAll<PlantillaVariacionMasiva>().ToList();
            return list.ProjectedAsCollection<PlantillaVariacionMasiva, PlantillaVariacionMasivaDto>(TypeAdapter);
        }

        /// <summary>
        /// The template comes from the factory and is not saved here; the caller fills the DTO and
        /// passes it to SavePlantillaVariacionMasiva, whose IsNew branch creates a fresh entity
        /// again.
        /// </summary>
        public PlantillaVariacionMasivaDto CreatePlantillaVariacionMasiva()
        {
            var plantilla = PlantillaVariacionMasivaFactory.CreatePlantillaVariacionMasiva();
            var dto = plantilla.ProjectedAs<PlantillaVariacionMasivaDto>(TypeAdapter);
            return dto;
        }

        /// <summary>
        /// Returns an unsaved, factory-built concept as a DTO, for the caller to add to a template
        /// DTO.
        /// </summary>
        public ConceptoMaestroPlantillaVariacionMasivaDto CreateConceptoPlantillaVariacionMasiva()
        {
            var concepto = PlantillaVariacionMasivaFactory.CreateConceptoMaestroPlantillaVariacionMasiva();
            var dto = concepto.ProjectedAs<ConceptoMaestroPlantillaVariacionMasivaDto>(TypeAdapter);
            return dto;
        }

        /// <summary>
        /// Copies the DTO's own properties onto a new or loaded entity, then matches its concept
        /// list to the DTO's by Codigo. For example, entity codes {1, 2} and DTO codes {2, 3}: 1 is
        /// removed, 3 is added, and 2 stays as stored, so a changed description for 2 is not
        /// copied. The DTO's concept list must not be null, because both loops read it directly.
        /// </summary>
        public void SavePlantillaVariacionMasiva(PlantillaVariacionMasivaDto dto)
        {
            // An existing template is loaded by Id, so only the concepts it already holds are
            // compared below.
            var entity = dto.IsNew ? PlantillaVariacionMasivaFactory.CreatePlantillaVariacionMasiva() : RepositoryFactory.GetById<PlantillaVariacionMasiva>(dto.Id);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);

            if (entity.ConceptosSalarialesMaestros != null)
            {
                // The codes are copied to a list first, so that removing concepts inside the loop
                // does not change the collection being enumerated.
                var idsBorrar = entity.ConceptosSalarialesMaestros.Select(c => c.Codigo).ToList();
                foreach (var codigoConcepto in idsBorrar)
                {
                    // If a code appears twice in the entity and is absent from the DTO, it appears
                    // twice in idsBorrar as well, so both copies are removed one per pass.
                    if (!dto.ConceptosSalarialesMaestros.Select(c => c.Codigo).Contains(codigoConcepto))
                        entity.ConceptosSalarialesMaestros.Remove(
                            entity.ConceptosSalarialesMaestros.Where(c => c.Codigo == codigoConcepto).FirstOrDefault());
                }
            }

            // A code is added only when the entity lacks it. The description comes from the first
            // DTO entry with that code.
            foreach (var codigoConcepto in dto.ConceptosSalarialesMaestros.Select(c => c.Codigo))
            {
                if (
                    !entity.ConceptosSalarialesMaestros.Select(c => c.Codigo).Contains(codigoConcepto))
                    entity.AddConceptoSalarialMaestro(codigoConcepto,
                        dto.ConceptosSalarialesMaestros.Where(c => c.Codigo == codigoConcepto)
                            .FirstOrDefault()
                            .Descripcion);
            }
            // One call persists both the new and the updated template, including the concept
            // changes made above.
            RepositoryFactory.SaveOrUpdate(entity);
        }

        /// <summary>
        /// Checks run in order: employee, file, the file's agreement, numeric concept code, concept
        /// present in that agreement. The first failure returns its message. On success the
        /// projected concept goes to the employee service. The reply gives the month as two digits,
        /// so mes 3 prints as "03".
        /// </summary>
        public string IntroducirVariacion(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, decimal importe, int anyo, int mes, ClaveCalculoConceptoSalarial clave)
        {

            // The employee service is resolved from the static container on every call rather than
            // injected.
            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            // Only the Id is projected, and FirstOrDefault keeps the first employee when several
            // match the codes.
            var infoTrabajador =
                    RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                        .Select(t => new { Id = t.Id }).FirstOrDefault();

            if (infoTrabajador == null) return "El trabajador no existe";
            // The employee is read again by Id and its files are flattened to the one with the
            // requested number; the first match is used.
            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            if (ficha == null) return string.Format("La ficha {0} no existe", numeroFicha);
            if (ficha.DatosIdentificacion.ConvenioColectivo == null) return string.Format("La ficha {0} no tiene un convenio asociado", numeroFicha);
            // A non-numeric code returns a message. Codes such as "007" parse to 7.
            int codigoConceptoInt;
            if (!Int32.TryParse(codigoConcepto, out codigoConceptoInt)) return string.Format("El concepto {0} no es correcto", codigoConcepto);
            // The concept is searched in the agreement of the file, not in the template or in the
            // employee's own concepts.
            var concepto = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(cs => cs.Codigo == codigoConceptoInt).FirstOrDefault();
            if (concepto == null) return string.Format("El concepto {0} no existe en el convenio de la ficha {1}", codigoConcepto, numeroFicha);
            ConceptoSalarialConvenioDto conceptoSalarialDto = concepto.ProjectedAs<ConceptoSalarialConvenioDto>(TypeAdapter);
            
            // Exceptions from this call are not caught here and reach the caller. The success
            // message is built only once the call returns.
            srv.IntroducirVariacion(infoTrabajador.Id, conceptoSalarialDto,importe, anyo, mes, clave,numeroFicha);                      
            return string.Format("Nueva variación: concepto {0} en ficha {1} ({2}/{3})", codigoConcepto, numeroFicha, mes.ToString("00"), anyo);  
        }

        /// <summary>
        /// Records a day-and-hour variation for one file, the employee matched by code within the
        /// company like IntroducirVariacion.
        /// </summary>
        public string IntroducirVariacionDiaHora(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias)
        {
            // Unlike the other Introducir* methods, this one checks no agreement or concept. The
            // day list goes to the employee service unchanged.
            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            var infoTrabajador =
                    RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                        .Select(t => new { Id = t.Id }).FirstOrDefault();
            if (infoTrabajador == null) return "El trabajador no existe";
            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            if (ficha == null) return string.Format("La ficha {0} no existe", numeroFicha);
            srv.IntroducirVariacionDiaHora(infoTrabajador.Id, anyo, mes, tipo, dias, numeroFicha);
            // The type prints as the enum member's name.
            return string.Format("Nueva variación: {0} en ficha {1} ({2}/{3})", tipo, numeroFicha, mes.ToString("00"), anyo);
        }

        /// <summary>
        /// Amount and units arrive as text. A blank amount is taken from the employee's own concept
        /// on the file, or "0" when the file has no such concept. The amount is then parsed,
        /// followed by the units and the code, and the concept must exist in the file's agreement.
        /// One Importe-type variation is sent with ImporteAPagar set to amount times units, for
        /// example 12.5 × 4 = 50.
        /// </summary>
        public string IntroducirVariacionUnidades(string codigoEmpresa, string codigoTrabajador, int numeroFicha, string codigoConcepto, string unidades, string importe, int anyo, int mes)
        {

            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            string message;

            var infoTrabajador =
                     RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                         .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                         .Select(t => new { Id = t.Id }).FirstOrDefault();

            if (infoTrabajador == null) return "El trabajador no existe";
            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            if (ficha == null) return string.Format("La ficha {0} no existe", numeroFicha);

            if (String.IsNullOrEmpty(importe))
            {
                // The fallback amount comes from the employee's concepts on the file, matched
                // through each one's master concept code.
                var cons = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador;
                // The input code is compared numerically, so "7" and "007" both match stored
                // code 7.
                int codigoConceptoBuscado;
                // The parse result is ignored. A non-numeric code leaves 0, so the search runs for
                // code 0, and the check further down still returns its message for that code.
                Int32.TryParse(codigoConcepto, out codigoConceptoBuscado);
                ConceptoSalarialTrabajador concepto = cons.Where(x => x.ConceptoSalarialMaestro.Codigo == codigoConceptoBuscado).FirstOrDefault();
                if (concepto == null) 
                    importe = "0"; 
                else
                {
                    // Converted to text so it goes through the same parse as a typed amount.
                    // ToString and TryParse both use the current culture, so the value survives
                    // the round trip.
                    importe = concepto.Importe.ToString();
                }
            }

            decimal valorImporte;
            // Amount and units are parsed with the current culture, so the decimal separator must
            // match it.
            if (!decimal.TryParse(importe, out valorImporte)) return "El importe no es correcto";
            decimal valorUnidades;
            if (!decimal.TryParse(unidades, out valorUnidades)) return "Las unidades no son correctas";
            // A non-numeric code returns a message. This runs only after the amount and units
            // have been accepted.
            int codigoConceptoInt;
            if (!Int32.TryParse(codigoConcepto, out codigoConceptoInt)) return string.Format("El concepto {0} no es correcto", codigoConcepto);
            // Here the agreement check comes after parsing, so a bad amount is reported before a
            // missing agreement.
            if (ficha.DatosIdentificacion.ConvenioColectivo == null) return string.Format("La ficha {0} no tiene un convenio asociado", numeroFicha);
            var concepto1 = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(cs => cs.Codigo == codigoConceptoInt).FirstOrDefault();
            if (concepto1 == null) return string.Format("El concepto {0} no existe en el convenio de la ficha {1}", codigoConcepto, numeroFicha);
            ConceptoSalarialConvenioDto conceptoSalarialDto = concepto1.ProjectedAs<ConceptoSalarialConvenioDto>(TypeAdapter);
            var list = new List<VariacionBaseDto>();
            VariacionConceptoSalarialTrabajadorDto variacion = new VariacionConceptoSalarialTrabajadorDto
                                                                   {
                                                                       Mes = mes,
                                                                       Anyo = anyo,
                                                                       Tipo = TipoConceptoSalarialEnum.Importe,
                                                                       Importe = valorImporte,
                                                                       Unidades = valorUnidades,
                                                                       Concepto = conceptoSalarialDto,
                                                                       ImporteAPagar = valorImporte*valorUnidades
                                                                   };
            // The calculation key is always this value. Unlike IntroducirVariacion, the caller
            // cannot choose it.
            variacion.Clave = ClaveCalculoConceptoSalarial.ContratacionABContexto;
            list.Add(variacion);
            message = string.Empty;
            // Any exception from GenerarVariacion becomes one generic message naming the employee
            // and company codes. The service's own message is returned when it succeeds.
            try
            {
                message = srv.GenerarVariacion(infoTrabajador.Id, list, numeroFicha);
            }
            catch (Exception)
            {
                message = "Error al introducir las variaciones en el trabajador: " + codigoTrabajador + " de la empresa: " + codigoEmpresa; 
            }
            return  message;
        }
        /// <summary>
        /// The amount is parsed before any lookup, so a bad amount returns without querying. The
        /// variation is of Bases type and carries the chosen base concept and amount, with no units
        /// or amount to pay. Exceptions from GenerarVariacion are not caught.
        /// </summary>
        public string IntroducirVariacionBases(string codigoEmpresa, string codigoTrabajador, int numeroFicha, TipoConceptoBasesEnum concepto, string importe, int anyo, int mes)
        {
            decimal valorImporte;
            if (!decimal.TryParse(importe, out valorImporte)) return "El importe no es correcto";
            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            var infoTrabajador =
                    RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                        .Select(t => new { Id = t.Id }).FirstOrDefault();

            if (infoTrabajador == null) return "El trabajador no existe";
            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            if (ficha == null) return string.Format("La ficha {0} no existe", numeroFicha);

            var list = new List<VariacionBaseDto>();
            VariacionConceptoSalarialTrabajadorDto variacion = new VariacionConceptoSalarialTrabajadorDto
                                                                   {
                                                                       Mes = mes,
                                                                       Anyo = anyo,
                                                                       Tipo = TipoConceptoSalarialEnum.Bases,
                                                                       ConceptoBase = concepto
                                                                       
                                                                   };
            variacion.Importe = valorImporte;
            list.Add(variacion);
            var message = srv.GenerarVariacion(infoTrabajador.Id, list, numeroFicha);
            return message;
        }

        
        /// <summary>
        /// The validation runs first and returns its message if there is one. After that the
        /// employee and file lookups are repeated, and the validation has already shown both exist,
        /// so infoTrabajador is not null here. The switch builds one temporary-incapacity period
        /// variation by type and sends it as a one-item list.
        /// </summary>
        public string IntroducirVariacionPeriodoIT(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoSituacionPeriodoEnum tipoSituacionPeriodoEnum, string fechaInicio, string fechaBaja, string fechaAlta, string recaida, string sinPrestacion, string pagoDirecto, string hospitalizacion, string porcentajeIT)
        {
            string message = ValidarIntroducirVariacionPeriodoIT(codigoEmpresa, codigoTrabajador, numeroFicha,
                                                               anyo, mes, tipoSituacionPeriodoEnum, fechaInicio,
                                                               fechaBaja, fechaAlta, recaida, sinPrestacion, pagoDirecto, hospitalizacion, porcentajeIT);
            if (!String.IsNullOrEmpty(message)) return message;
            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            var infoTrabajador =
                    RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                        .Select(t => new { Id = t.Id }).FirstOrDefault();

            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            VariacionPeriodoITDto variacionDto = null;
            // Normal and common-contingency periods carry the initial date and the four yes/no
            // flags. Partial and reflection periods carry a percentage instead.
            switch (tipoSituacionPeriodoEnum)
            {
                case TipoSituacionPeriodoEnum.IT_NORMAL: variacionDto = new VariacionPeriodoITDto
                    {
                        Mes = mes,
                        Anyo = anyo,
                        FechaAlta = GetDateFromExcelWithoutError(fechaAlta),
                        FechaBaja = GetDateFromExcelWithoutError(fechaBaja).Value,
                        FechaBajaInicial = GetDateFromExcelWithoutError(fechaInicio),
                        Recaida = !String.IsNullOrEmpty(recaida) && recaida.StartsWith("S"),
                        Hospitalizacion = !String.IsNullOrEmpty(hospitalizacion) && hospitalizacion.StartsWith("S"),
                        SinPrestacion = !String.IsNullOrEmpty(sinPrestacion) && sinPrestacion.StartsWith("S"),
                        PagoDirecto = !String.IsNullOrEmpty(pagoDirecto) && pagoDirecto.StartsWith("S"),
                        ParteAccidente = new DatosParteAccidenteDto()
                    };
                    variacionDto.Tipo = TipoSituacionPeriodoEnum.IT_NORMAL;
                    break;
                case TipoSituacionPeriodoEnum.IT_CONTINGENCIAS_COMUNES: variacionDto = new VariacionPeriodoITDto
                    {
                        Mes = mes,
                        Anyo = anyo,
                        FechaAlta = GetDateFromExcelWithoutError(fechaAlta),
                        FechaBaja = GetDateFromExcelWithoutError(fechaBaja).Value,
                        FechaBajaInicial = GetDateFromExcelWithoutError(fechaInicio),
                        Recaida = !String.IsNullOrEmpty(recaida) && recaida.StartsWith("S"),
                        Hospitalizacion = !String.IsNullOrEmpty(hospitalizacion) && hospitalizacion.StartsWith("S"),
                        SinPrestacion = !String.IsNullOrEmpty(sinPrestacion) && sinPrestacion.StartsWith("S"),
                        PagoDirecto = !String.IsNullOrEmpty(pagoDirecto) && pagoDirecto.StartsWith("S"),
                        ParteAccidente = new DatosParteAccidenteDto()
                    };
                    variacionDto.Tipo = TipoSituacionPeriodoEnum.IT_CONTINGENCIAS_COMUNES;
                    break;
                case TipoSituacionPeriodoEnum.IT_PARCIAL: variacionDto = new VariacionPeriodoITDto
                    {
                        Mes = mes,
                        Anyo = anyo,
                        FechaAlta = GetDateFromExcelWithoutError(fechaAlta),
                        FechaBaja = GetDateFromExcelWithoutError(fechaBaja).Value,
                        PorcentajeITParcial = GetDecimalWithoutError(porcentajeIT),
                        ParteAccidente = new DatosParteAccidenteDto()
                    };
                    variacionDto.Tipo = TipoSituacionPeriodoEnum.IT_PARCIAL;
                    break;
                case TipoSituacionPeriodoEnum.IT_REFLEJO: variacionDto = new VariacionPeriodoITDto
                    {
                        Mes = mes,
                        Anyo = anyo,
                        FechaAlta = GetDateFromExcelWithoutError(fechaAlta),
                        FechaBaja = GetDateFromExcelWithoutError(fechaBaja).Value,
                        PorcentajeITParcial = GetDecimalWithoutError(porcentajeIT),
                        ParteAccidente = new DatosParteAccidenteDto()
                    };
                    variacionDto.Tipo = TipoSituacionPeriodoEnum.IT_REFLEJO;
                    break;
            }
            
            // Any other enum value leaves the DTO null and returns this message, even though the
            // validation above has accepted the dates.
            if (variacionDto == null) return "Él tipo no es correcto";
            var list = new List<VariacionBaseDto> {variacionDto};
            // Exceptions from GenerarVariacion reach the caller.
            message = srv.GenerarVariacion(infoTrabajador.Id, list, numeroFicha);
            return message;
        }

        /// <summary>
        /// Returns an empty string when the input passes, otherwise the first problem found. The
        /// order is a missing leave date, the employee, the file, an unreadable leave date, then
        /// the start and discharge dates. Each of those is checked only when given and compared
        /// with the leave date; equal dates pass in both comparisons.
        /// </summary>
        private string ValidarIntroducirVariacionPeriodoIT(string codigoEmpresa, string codigoTrabajador, int numeroFicha, int anyo, int mes, TipoSituacionPeriodoEnum tipoSituacionPeriodoEnum, string fechaInicio, string fechaBaja, string fechaAlta, string recaida, string sinPrestacion, string pagoDirecto, string hospitalizacion, string porcentajeIT)
        {
            string message = string.Empty;
            var srv = ContainerBootstrapper.Container.Resolve<ITrabajadorService>();
            var infoTrabajador =
                    RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.CodigoTrabajador.Equals(codigoTrabajador) && t.Empresa.Empresa.Codigo.Equals(codigoEmpresa))
                        .Select(t => new { Id = t.Id }).FirstOrDefault();


            // A missing leave date is reported before the employee check, although the employee
            // query above has already run.
            if (String.IsNullOrEmpty(fechaBaja)) return "La fecha de baja es obligatoria";
            if (infoTrabajador == null) return "El trabajador no existe";
            var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                        .Where(t => t.Id.Equals(infoTrabajador.Id))
                        .SelectMany(t => t.Fichas.Where(f => f.Numero == numeroFicha)).FirstOrDefault();
            if (ficha == null) return string.Format("La ficha {0} no existe", numeroFicha);
            // The non-throwing parser is used, so an unreadable leave date becomes a message
            // instead of an exception.
            if (GetDateFromExcelWithoutError(fechaBaja) == null)
                return string.Format("Error en campo {0} en tipo {1}", "Fecha de Baja", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));

            DateTime? fInicio = null;
            DateTime? fBaja = null;
            DateTime? fAlta = null;

            if (!String.IsNullOrEmpty(fechaInicio))
            {
                try {
                    fInicio = GetDateFromExcel(fechaInicio);
                }
                catch (Exception)
                {
                    return string.Format("Error en campo {0} en tipo {1}", "Fecha de Inicio", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
                }
                try
                {
                    fBaja = GetDateFromExcel(fechaBaja);
                }
                catch (Exception)
                {
                    return string.Format("Error en campo {0} en tipo {1}", "Fecha de Baja", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
                }
                // Both values are non-null here, so the comparison is a real date comparison and
                // never a null result.
                if (fInicio > fBaja)
                    return string.Format("Error en tipo {0}: la fecha de inicio debe ser anterior o igual a la fecha de baja", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
            }
            if (!String.IsNullOrEmpty(fechaAlta))
            {
                try
                {
                    fAlta = GetDateFromExcel(fechaAlta);
                }
                catch (Exception)
                {
                    return string.Format("Error en campo {0} en tipo {1}", "Fecha de Alta", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
                }
                try
                {
                    fBaja = GetDateFromExcel(fechaBaja);
                }
                catch (Exception)
                {
                    return string.Format("Error en campo {0} en tipo {1}", "Fecha de Baja", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
                }
                // The discharge date may equal the leave date, but not come before it.
                if (fAlta < fBaja)
                    return string.Format("Error en tipo {0}: la fecha de alta debe ser posterior o igual a la fecha de baja", ResourceProviderFactory.TranslateLabel(tipoSituacionPeriodoEnum.ToString()));
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Cargamos el servicio de conceptos salariales que será usado para mostrar los conceptos salariales del maestro en cada plantilla de variaciones.
        /// </summary>
        private void CargaConceptosSalarialesService()
        {
            // Runs on a thread-pool thread from the constructor's task and assigns through the
            // property setter, which does not wait.
            ConceptosSalarialesService = ContainerBootstrapper.Resolve<IConceptosSalarialesService>();
        }

        /// <summary>
        /// Reads an OLE Automation date serial: the whole part counts days and the fraction is the
        /// time of day, so "45000.5" is noon of day 45000. Non-numeric text throws FormatException
        /// from double.Parse, and an out-of-range serial throws ArgumentException from FromOADate.
        /// Blank text gives null.
        /// </summary>
        private DateTime? GetDateFromExcel(string value)
        {
            if (String.IsNullOrEmpty(value)) return null;
            // double.Parse uses the current culture, so the decimal separator of a fractional
            // serial must match it.
            double fecha = double.Parse(value);
            DateTime date = DateTime.FromOADate(fecha);
            return date;
        }
        /// <summary>
        /// Same conversion as GetDateFromExcel, except that any failure gives null. Callers cannot
        /// tell blank text from unreadable text.
        /// </summary>
        private DateTime? GetDateFromExcelWithoutError(string value)
        {
            if (String.IsNullOrEmpty(value)) return null;
            try
            {
                double fecha = double.Parse(value);
                DateTime date = DateTime.FromOADate(fecha);
                return date;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Parses with the current culture and gives null for blank, non-numeric or overflowing
        /// text.
        /// </summary>
        private decimal? GetDecimalWithoutError(string value)
        {
            if (String.IsNullOrEmpty(value)) return null;
            try
            {
                decimal importe = decimal.Parse(value);
                return importe;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #region Base
        /// <summary>
        /// Cloning, building an entity from a DTO and creating a DTO through the base class all
        /// throw. New templates go through CreatePlantillaVariacionMasiva and
        /// SavePlantillaVariacionMasiva instead.
        /// </summary>
        public override PlantillaVariacionMasivaDto Clone(int entityId)
        {
            throw new NotSupportedException();
        }

        public override PlantillaVariacionMasiva EntityFromDto(PlantillaVariacionMasivaDto dto)
        {
            throw new NotSupportedException();
        }

        public override PlantillaVariacionMasivaDto NewDto()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes the template's master concept rows before the template itself is deleted.
        /// Nothing is done when the template is not found or has no concepts.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            var entity = RepositoryFactory.GetById<PlantillaVariacionMasiva>(entityId);
            if(entity!=null && entity.ConceptosSalarialesMaestros != null && entity.ConceptosSalarialesMaestros.Count > 0)
                RepositoryFactory.DeleteRange(entity.ConceptosSalarialesMaestros);
        }

        #endregion Base
    }
}
