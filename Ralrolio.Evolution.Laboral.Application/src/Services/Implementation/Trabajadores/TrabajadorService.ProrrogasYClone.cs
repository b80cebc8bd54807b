/*
 * Adds worker operations to the service: building a ficha's display description, clearing
 * calculations for one ficha, checking that every contracted ficha has a leaving date, and listing
 * fichas by agreement code. It also manages the list of contract extensions on a ficha DTO, edited
 * in place on the caller's object. Cloning a worker builds a new worker in the target company from
 * the source worker and one copy of its last ficha. The two accrual queries turn contract DTOs
 * back into domain objects, load the calendar from the repository and let the domain decide.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Exceptions.Empresa;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Caliburn.Micro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Public Methods

        /// <summary>
        /// Does nothing when the worker name or the ficha is null. The number is followed directly
        /// by the start date in parentheses, with no space, when the contract has one. For example,
        /// ficha 3 with a start date gives "3(dd/MM/yyyy)", and without a contract or date it gives
        /// just "3".
        /// </summary>
        public void ActualizarDescripcionFicha(string trabajador, string empresa, Ficha ficha)
        {
            if (trabajador != null  && ficha != null)
            {
                ficha.Descripcion = string.Format(
                        "{0} {1}, {2} {3}, {4} {5}",
                        ResourceProviderFactory.TranslateLabel("Ficha"),
                        ficha.Numero + (ficha.DatosContrato != null ? ficha.DatosContrato.FechaAlta.HasValue ? "(" +  ficha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy") + ")" : string.Empty : string.Empty),
                        ResourceProviderFactory.TranslateLabel("Trabajador"),
                        trabajador,
                        ResourceProviderFactory.TranslateLabel("Empresa"),
                        empresa.Safe());
            }
        }

        /// <summary>
        /// Wraps one worker and ficha in a single-item list for the bulk overload. The dates passed
        /// are the smallest and largest SqlDateTime values, so no date range is left out.
        /// </summary>
        private void EliminarCalculos(int trabajadorId, Ficha ficha)
        {
            var trabajadoresParaEliminarCalculos = new List<TrabajadorListadoDto>();

            var trabajadorListadoDto = new TrabajadorListadoDto();
            trabajadorListadoDto.Id = trabajadorId;
            trabajadorListadoDto.IdFichaReferida = ficha.Id;
            
            trabajadoresParaEliminarCalculos.Add(trabajadorListadoDto);

            EliminarCalculos(
                trabajadoresParaEliminarCalculos,
                SqlDateTime.MinValue.Value,
                SqlDateTime.MaxValue.Value,
                true, true, false, true, 1, 999, true, true);
        }

        /// <summary>
        /// A null worker or an empty ficha list passes. Fichas without contract data are skipped.
        /// The first contracted ficha that has no leaving date throws, with its number put into the
        /// translated message.
        /// </summary>
        private void ValidarFichasFechaBaja(Trabajador trabajador)
        {
            if (trabajador != null && trabajador.Fichas != null && trabajador.Fichas.Count > 0)
            {
                foreach (var ficha in trabajador.Fichas)
                {
                    if (ficha.DatosContrato != null)
                    {
                        if (!ficha.DatosContrato.FechaBaja.HasValue)
                        {
                            throw new
                                InvalidOperationException(
                                    string.Format(
                                        ResourceProviderFactory.TranslateLabel("FichaSinFechaBaja"),
                                        ficha.Numero));
                        }
                    }
                }
            }
        }

        #endregion

        #region Structural Trabajador Methods

        private IEnumerable<Ficha> InternalGetFichasByConvenio(string codigoConvenio)
        {
            // An empty code is rejected the same way as null, also with ArgumentNullException.
            if (string.IsNullOrEmpty(codigoConvenio))
            {
                throw new ArgumentNullException("codigoConvenio");
            }

            return
                RepositoryFactory.GetAllMatching<Ficha>(
                    TrabajadorSpecification.GetFichaByConvenio(codigoConvenio));
        }

        /// <summary>
        /// Requires ficha.DatosContrato to be non-null. The history list is created on first use,
        /// and the new blank extension is appended and also returned, so the caller edits the same
        /// object that sits in the list.
        /// </summary>
        public ProrrogaContratoDto NewProrroga(FichaDto ficha)
        {
            if (ficha.DatosContrato.HistoricoDeProrrogas==null)
                ficha.DatosContrato.HistoricoDeProrrogas=new System.Collections.ObjectModel.ObservableCollection<ProrrogaContratoDto>();
            ProrrogaContratoDto prorroga = CreateProrroga();
            ficha.DatosContrato.HistoricoDeProrrogas.Add(prorroga);

            return prorroga;
        }

        public static ProrrogaContratoDto CreateProrroga()
        {
            return new ProrrogaContratoDto();
        }

        /// <summary>
        /// Same lazy creation of the history as NewProrroga. The copy is a separate object appended
        /// at the end, and the original stays where it was.
        /// </summary>
        public ProrrogaContratoDto DuplicateProrroga(FichaDto ficha, ProrrogaContratoDto prorroga)
        {
            if (ficha.DatosContrato.HistoricoDeProrrogas==null)
                ficha.DatosContrato.HistoricoDeProrrogas=new System.Collections.ObjectModel.ObservableCollection<ProrrogaContratoDto>();
            ProrrogaContratoDto newProrroga = CloneProrroga(prorroga);
            ficha.DatosContrato.HistoricoDeProrrogas.Add(newProrroga);

            return newProrroga;
        }

        /// <summary>
        /// Unlike the add methods, this expects the history to exist already. It returns the
        /// remaining extension with the highest Id, or null once the list is empty. For example,
        /// with Ids 4, 7 and 9, removing 9 returns 7.
        /// </summary>
        public ProrrogaContratoDto DeleteProrroga(FichaDto ficha, ProrrogaContratoDto prorroga)
        {
            ficha.DatosContrato.HistoricoDeProrrogas.Remove(prorroga);

            if (ficha.DatosContrato.HistoricoDeProrrogas.Count == 0)
            {
                return null;
            }
            else
            {
                return
                    ficha.DatosContrato.HistoricoDeProrrogas.OrderByDescending(x => x.Id).First();
            }
        }

        /// <summary>
        /// Goes through a domain entity so the copy takes its defaults from the factory. The DTO
        /// values are then copied over those defaults, and the result is projected back to a DTO.
        /// </summary>
        private static ProrrogaContratoDto CloneProrroga(ProrrogaContratoDto prorrogaContratoDto)
        {
            var prorrogaClone = TrabajadorFactory.CreateProrroga();
            prorrogaClone.CopyPropertyValuesFromDto(prorrogaContratoDto, false);

            return prorrogaClone.ProjectedAs<ProrrogaContratoDto>();
        }

        public TrabajadorDto GetTrabajador(int idTrabajador)
        {
            // Returns null rather than throwing when no worker has that Id.
            var trabajador = RepositoryFactory.GetAll<Trabajador>().FirstOrDefault(r => r.Id == idTrabajador);

            if (trabajador == null) return null;

            return trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter);
        }
        #endregion
        #region ITrabajadoresService Members

        /// <summary>
        /// Always throws, so callers must use the overload that names the target company.
        /// </summary>
        public override TrabajadorDto Clone(int entityId)
        {
            throw new NotImplementedException("MUST CALL TO Clone(int entityId, EmpresaDto empresa)");
        }

        /// <summary>
        /// Clonación del trabajador. La nueva ficha se añade al trabajador
        /// que también se clona
        /// </summary>
        /// <param name="entityId">Identificador del trabajador</param>
        public TrabajadorDto Clone(int entityId, EmpresaDto empresa)
        {
            // The target company must have payroll data before anything is loaded or created.
            if (!EmpresaLaboralService.ExisteEmpresa(empresa.Id))
            {
                throw new NoExisteInfoEmpresaLaboralException();
            }

            var trabajador = RepositoryFactory.GetById<Trabajador>(entityId);
            
            // The concrete company id is used for the new worker, its next code and the
            // same-company check below.
            var indiceEmpresaLaboral = EmpresaLaboralService.GetConcreteEmpresaId(empresa.Id);
            var trabajadorClone = TrabajadorFactory.CreateTrabajador(
                indiceEmpresaLaboral,
                GetCondicionesCalculoTrabajador(),
                GetDefaultClavePercepcionIrpf(),
                false);

            // The code is taken from the target company's sequence. The fichas are cleared so that
            // the only ficha the clone ends up with is the copied one added below.
            trabajadorClone.CodigoTrabajador = GetNextCodigoTrabajador(indiceEmpresaLaboral);
            trabajadorClone.Fichas.Clear();

            // copio las propiedades del trabajador a su clon
            trabajadorClone = trabajadorClone.CopyPropertyValuesFromDto(trabajador, true);
            // The company is set after the property copy so that the clone belongs to the target
            // company whatever the copy brought over.
            var empresaLaboral = RepositoryFactory.GetById<EmpresaLaboral>(indiceEmpresaLaboral);
            trabajadorClone.Empresa = empresaLaboral;

            if (trabajador.Nacionalidad != null)
            {
                trabajadorClone.Nacionalidad = trabajador.Nacionalidad;
            }

            if (trabajador.TipoDocumento != null)
            {
                trabajadorClone.TipoDocumento = trabajador.TipoDocumento;
            }
            
            // True when the source worker is already in the target company. The flag is passed to
            // CloneFicha and also decides whether salary concepts are copied.
            var esCopia = trabajador.EmpresaId == indiceEmpresaLaboral;
            
            // Only the source's last ficha is copied, and because it is the clone's first ficha it
            // is renumbered 1.
            var fichaClone = CloneFicha(trabajador.UltimaFicha(),  trabajadorClone, esCopia);
            fichaClone.Numero = 1;
            fichaClone.RazonDuplicacion = null;

            trabajadorClone.AddFicha(fichaClone);

            var trabajadorDto = trabajadorClone.ProjectedAs<TrabajadorDto>(TypeAdapter);

            if (fichaClone != null)
            {
                // Both DTO properties point to the same projected ficha. The salary concepts are
                // copied onto that DTO only for a same-company copy.
                trabajadorDto.UltimaFichaDuplicada = fichaClone.ProjectedAs<FichaDto>();
                trabajadorDto.Ficha = trabajadorDto.UltimaFichaDuplicada;

                if (esCopia)
                {
                    this.CopyConceptosSalarialesAsociados(trabajadorDto.Ficha, fichaClone);
                }
            }

            return trabajadorDto;
        }

        public bool EsDiaDevengadoConDistribucionJornada(DateTime dia, DatosContratoDto datosContratoDto, DatosCalendarioDto calendarioDto)
        {
            if(datosContratoDto == null) 
            {
                throw new ArgumentNullException("datosContratoDto");
            }

            if (calendarioDto == null) 
            {
                throw new ArgumentNullException("datosCalendarioDto");
            }
            
            // The contract comes from the DTO, but the calendar is reloaded by Id, so unsaved
            // changes in calendarioDto are not seen.
            var datosContrato = GetDatosContratoFromDatosContratoDto(datosContratoDto, false);

            var calendario = RepositoryFactory.GetById<DatosCalendario>(calendarioDto.Id);

            return datosContrato.EsDiaDevengadoConDistribucionJornada(dia, calendario);
        }

        /// <summary>
        /// Same steps as EsDiaDevengadoConDistribucionJornada; the only difference is that the
        /// domain check used also counts hours.
        /// </summary>
        public bool EsDiaDevengadoConDistribucionJornadaYHoras(DateTime dia, DatosContratoDto datosContratoDto, DatosCalendarioDto calendarioDto)
        {
            if(datosContratoDto == null) 
            {
                throw new ArgumentNullException("datosContratoDto");
            }

            if (calendarioDto == null) 
            {
                throw new ArgumentNullException("datosCalendarioDto");
            }
            
            var datosContrato = GetDatosContratoFromDatosContratoDto(datosContratoDto, false);

            var calendario = RepositoryFactory.GetById<DatosCalendario>(calendarioDto.Id);

            return datosContrato.EsDiaDevengadoConDistribucionJornadayHoras(dia, calendario);
        }

        #endregion
    }

}
