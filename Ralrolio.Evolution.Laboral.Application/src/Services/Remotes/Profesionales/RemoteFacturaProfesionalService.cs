/*
 * Gives the client side an IFacturaProfesionalService by implementing that same interface and
 * forwarding each call. Every method body is a single Invoke call. Its lambda repeats the same
 * method with the caller's arguments on the IFacturaProfesionalService instance that Invoke
 * supplies, so the results and any side effects come from that instance. The class keeps no state
 * of its own. The generic base is typed with FacturaProfesional, FacturaProfesionalDto and the
 * interface, and gets the configuration provider at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Collections;

using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Remotes.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Profesionales
{
    public class RemoteFacturaProfesionalService : RemoteBaseService<FacturaProfesional, FacturaProfesionalDto, IFacturaProfesionalService>, IFacturaProfesionalService
    {

        #region CONSTRUCTOR

        /// <summary>
        /// The configuration provider goes straight to the base constructor and nothing else is set
        /// up, so the base alone decides how it is used.
        /// </summary>
        public RemoteFacturaProfesionalService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        #endregion

        public IList<ClavePercepcionIrpfDto> GetAllClaves()
        {
            // The lambda captures its arguments, so they are read when Invoke runs it; since
            // nothing happens in between here, that gives the values the caller passed.
            return Invoke<IFacturaProfesionalService, IList<ClavePercepcionIrpfDto>>(p => p.GetAllClaves());
        }

        public IList<SubClavePercepcionIrpfDto> GetAllSubclaves()
        {
            return Invoke<IFacturaProfesionalService, IList<SubClavePercepcionIrpfDto>>(p => p.GetAllSubclaves());
        }



        /// <summary>
        /// ficheroExcel defaults to false, so a caller that leaves it out still forwards an
        /// explicit false together with the lines.
        /// </summary>
        public bool ImportarFacturas(List<string> lineas, bool ficheroExcel = false)
        {
            return Invoke<IFacturaProfesionalService, bool>(p => p.ImportarFacturas(lineas, ficheroExcel));
        }

        public IList<FacturaProfesionalDto> GetFacturas(int empresaId, int SelectedEjercicio, ClavePercepcionIrpfDto SelectedClave, SubClavePercepcionIrpfDto SelectedSubClave)
        {
            return Invoke<IFacturaProfesionalService, IList<FacturaProfesionalDto>>(p => p.GetFacturas( empresaId, SelectedEjercicio, SelectedClave, SelectedSubClave));
        }

        /// <summary>
        /// tipoFactura is nullable and goes through as is, null included; the NIF/CIF filter and
        /// the date range are not checked or ordered here.
        /// </summary>
        public IList<FacturaProfesionalDto> GetListadoFacturasProfesionales(EmpresaListDto empresa, NaturalezaEnum? tipoFactura, string nifCif, DateTime fechaDesde, DateTime fechaHasta)
        {
            return Invoke<IFacturaProfesionalService, IList<FacturaProfesionalDto>>(p => p.GetListadoFacturasProfesionales(empresa, tipoFactura, nifCif, fechaDesde, fechaHasta));

        }

        public FacturaProfesionalDto GetLastFacturaProfesionalByNifCif(string nifCif, EmpresaListDto empresa, bool residente)
        {
            return Invoke<IFacturaProfesionalService, FacturaProfesionalDto>(p => p.GetLastFacturaProfesionalByNifCif(nifCif, empresa, residente));
        }

        public FacturaProfesionalDto GetLastFacturaProfesional(ProfesionalDto profesionalDto, EmpresaListDto empres, CentroListDto centro)
        {
            return Invoke<IFacturaProfesionalService, FacturaProfesionalDto>(p => p.GetLastFacturaProfesional(profesionalDto, empres, centro));
        }

        public ProfesionalDto GetProfesionalByNif(string nif, bool residente)
        {
            return Invoke<IFacturaProfesionalService, ProfesionalDto>(p => p.GetProfesionalByNif(nif,residente));
        }

        /// <summary>
        /// All three ids are nullable and forwarded unchanged, so a null is resolved by the invoked
        /// implementation, not by this method.
        /// </summary>
        public IList<FacturaProfesionalDto> GetFacturasProfesional(int? ejercicio, int? empresaId, int? centroId, bool residente)
        {
            return Invoke<IFacturaProfesionalService, IList<FacturaProfesionalDto>>(p => p.GetFacturasProfesional(ejercicio,empresaId,centroId,residente));
        }
    }
}
