/*
 * Copies seniority settings together with their lines and each line's included salary concepts. It
 * runs a seniority calculation for the current month and computes the largest advance a worker may
 * take in a month. Seniority work goes to a new AntiguedadHelper, built over the shared
 * RepositoryFactory on every call, so no state carries over between calls. The advance limit
 * builds an unsaved payroll for the advance's month, bounded by the contract dates, and adds the
 * worker's other debts. It then prorates the resulting net pay and adds any allowance for
 * undistributed extra pay.
 */
#region Usings

using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;        
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;                
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
#endregion
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Builds the copy through the factory, copies the two scalar settings, and then fills the
        /// clone's lines and their concepts through the clone's own add methods instead of sharing
        /// the original's lists.
        /// </summary>
        public DatosAntiguedad CloneAntiguedad(DatosAntiguedad original)
        { 
			DatosAntiguedad clon = TrabajadorFactory.CreateDatosAntiguedad();
            
             clon.AplicarDeFormaAutomatica = original.AplicarDeFormaAutomatica;
             clon.PeriodoCambioAntiguedad = original.PeriodoCambioAntiguedad;
            // The list is created when the factory leaves it null, so the count check and indexing
            // below always have a list to work on.
            if (clon.Lineas == null)
                clon.Lineas = new List<LineaAntiguedadCategoria>();
            this.CloneList<LineaAntiguedadCategoria, DatosAntiguedad>(original.Lineas, CategoriaFactory.CreateLineaAntiguedadCategoria, clon.AddLineaAntiguedad);
            if (original.Lineas != null)
	            for (int i = 0; i < original.Lineas.Count; i++ )
	            { 
	                // Concepts are attached by position: clon.Lineas[i] is taken to be the copy of
	                // original.Lineas[i], which holds while CloneList appends the lines in their
	                // original order. Lines without concepts are skipped.
	                if (original.Lineas[i].ConceptosIncluidos != null && original.Lineas[i].ConceptosIncluidos.Count > 0
	                	&& clon.Lineas!=null && clon.Lineas.Count>0 )
                    {
	                    CloneList<ConceptoSalarialConvenio, LineaAntiguedadCategoria>(original.Lineas[i].ConceptosIncluidos, ConceptoSalarialFactory.CreateConceptoSalarialConvenio, clon.Lineas[i].AddConceptoIncluido);

	                } 
	            }	              
            return clon;
        }   
        
        /// <summary>
        /// A non-positive id skips the query. Both that case and an id with no stored record return
        /// a new empty DTO rather than null.
        /// </summary>
        public DatosAntiguedadDto CloneAntiguedadFromId(int id)
        {
        	if(id>0)
        	{
	        	DatosAntiguedad antiguedad = this.RepositoryFactory.GetAll<DatosAntiguedad>().Where(d => d.Id == id).FirstOrDefault();
	        	if(antiguedad==null)
	        		return new DatosAntiguedadDto(); 
	        	var clon = CloneAntiguedad(antiguedad);
	        	DatosAntiguedadDto dto = clon.ProjectedAs<DatosAntiguedadDto>(this.TypeAdapter);
	        	return dto;
        	}
        	else
        		return new DatosAntiguedadDto(); 
        }
        
        public TrabajadorListadoDto CalculateAntiguedad(int idFicha)
        {
	        AntiguedadHelper antiguedadHelper = new AntiguedadHelper(RepositoryFactory);

	        // The range is the current calendar month, from day 1 through EndOfMonth. For example,
	        // a call on the 17th of a 30-day month uses days 1 to 30.
	        DateTime desde = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
	        DateTime hasta = desde.EndOfMonth();

	        ResultadoCalculoAntiguedad resultado = antiguedadHelper.CalculateAntiguedad(idFicha, desde, hasta);

	        // Only the warning, the amount and the calculation key are carried into the listing
	        // DTO. Its other fields keep their defaults.
	        TrabajadorListadoDto dtoResultado = new TrabajadorListadoDto{Aviso=resultado.Aviso,Importe=resultado.Importe, ClaveCalculoConceptoSalarial = resultado.ClaveCalculoConceptoSalarial};

	        return dtoResultado;
        }

        /// <summary>
        /// Subtracting the earlier date's ticks gives a DateTime counted from year 1, so Year minus
        /// 1 is the number of whole years elapsed. A gap of four years and some months lands in
        /// year 5 and gives 4. If posterior is earlier than anterior, the ticks are negative, and
        /// AddTicks throws ArgumentOutOfRangeException.
        /// </summary>
        private int AnyosDeDiferencia (DateTime anterior, DateTime posterior) 
        {
            return posterior.AddTicks(-anterior.Ticks).Year - 1;
        }
        
        /// <summary>
        /// Like the next wrapper and SetAntiguedad, this builds a new AntiguedadHelper for the call
        /// and returns the helper's result unchanged.
        /// </summary>
        private string HayQueCalcularAntiguedad(DatosAntiguedad datos, DateTime? fechaAntiguedad, DateTime periodoACalcular)
        {
	        AntiguedadHelper antiguedadHelper = new AntiguedadHelper(RepositoryFactory);
            return antiguedadHelper.HayQueCalcularAntiguedad(datos, fechaAntiguedad, periodoACalcular);
        }
        
	    private ConceptoSalarialTrabajador ObtenerConceptoSalarialTrabajadorParaCalculoAntiguedad(Ficha ficha, ConceptoSalarial csAntiguedad, LineaAntiguedadCategoria linea)
        {
            AntiguedadHelper antiguedadHelper = new AntiguedadHelper(RepositoryFactory);
            return antiguedadHelper.ObtenerConceptoSalarialTrabajadorParaCalculoAntiguedad(ficha, csAntiguedad, linea);
        }
        
        /// <summary>
        /// The helper's last argument is always passed as true, so callers of this method cannot
        /// choose it.
        /// </summary>
        public void SetAntiguedad(int idFicha, decimal nuevaAntiguedad, ClaveCalculoConceptoSalarial clave, IList<ConceptoSalarialTrabajador> conceptosAsociados)
        {
	        AntiguedadHelper antiguedadHelper = new AntiguedadHelper(RepositoryFactory);
            antiguedadHelper.SetAntiguedad (idFicha, nuevaAntiguedad, clave, conceptosAsociados, true);
        }

        /// <summary>
        /// The period is the calendar month of the advance's start date, narrowed to the contract.
        /// A later FechaAlta moves the start forward, and an earlier FechaBaja moves the end to the
        /// last moment of that day.
        /// </summary>
        public decimal GetImporteMaximoAnticipo(AnticipoDto anticipo, TrabajadorDeudasDto trabajador)
        {
            var result = 0.0M;
            var desde = new DateTime(anticipo.FechaInicio.Year, anticipo.FechaInicio.Month, 1);
            var hasta = desde.EndOfMonth();

            var entidadTrabajador = RepositoryFactory.GetById<Trabajador>(trabajador.Id);
            var ficha = entidadTrabajador.GetFichaDelPeriodo(desde, hasta);
            if(ficha.DatosContrato.FechaAlta != null && ficha.DatosContrato.FechaAlta > desde)
                desde = ficha.DatosContrato.FechaAlta.Value;

            if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.FechaBaja.Value < hasta)
                hasta = ficha.DatosContrato.FechaBaja.Value.EndOfDay();

            // If the start date is unset (DateTime.MinValue), or the advance discounts from
            // neither payroll nor extra pay, the limit stays at zero.
            if (anticipo.FechaInicio != DateTime.MinValue && (anticipo.DescontarNomina || anticipo.DescontarPagaExtra))
            {
                var calculoNomina = CalculoNominasService.CrearCalculoNomina(
                    entidadTrabajador, 
                    desde, 
                    hasta, 
                    ficha, 
                    ficha.DatosIdentificacion.CentroTrabajo,
                    guardar: false);

                foreach (var itemDeuda in trabajador.Deudas)
                {
                    var deuda = DeudasBinder.GetDeudaFromDto(itemDeuda);
                    // The advance being checked is itself one of the worker's debts. The object
                    // casts force a reference comparison, so only that exact instance is left out,
                    // and its own amount does not reduce the net pay.
                    if ((object)itemDeuda != (object)anticipo)
                        calculoNomina.AnyadirDeuda(deuda);
                }

                // The payroll is generated only after every other debt has been added, so its net
                // amount already has them deducted. It is a trial (guardar false): the stored debts
                // are added as clones, so their discounts are not marked on them.
                calculoNomina.GenerarNomina(false);

                // If the contract ends before the advance day, 0 is returned. This happens before
                // either discount is considered, so extra pay cannot raise it.
                var diaFinAnticipo = anticipo.FechaInicio.EndOfDay();
                if(hasta < diaFinAnticipo)
                    return 0.0M;

                // Requiring DiasActivos above zero keeps the proration from dividing by zero.
                if (anticipo.DescontarNomina && calculoNomina.DiasActivos > 0)
                {
                    // The liquid pay is prorated by the days from the period start through the
                    // advance day over the active days. For example, 1500.00 net pay with 10 of 30
                    // active days allows 500.00. The period's last day (31 July, 28 February)
                    // allows the month's net, and no day more than the active days.
                    result = (calculoNomina.Nomina.LiquidoPercibir * ((diaFinAnticipo == hasta ? calculoNomina.DiasActivos : Math.Min(desde.TotalDays(diaFinAnticipo), calculoNomina.DiasActivos)) / calculoNomina.DiasActivos)).Redondear();
                }

                if (anticipo.DescontarPagaExtra && calculoNomina.CalculoPagasExtra.TienePagasNoDistribuidas)
                {
                    // The limit from undistributed extra pay is computed up to the advance day and
                    // rounded on its own before it is added. The sum is then rounded again.
                    result += calculoNomina.CalculoPagasExtra.GetImporteMaximoAnticipoPagasExtraNoDistribuidas(calculoNomina, diaFinAnticipo).Redondear();
                }
            }

            return result.Redondear();


        }

        public string GetEmailTrabajador(int IdFicha)
        {
            string email;
            email = string.Empty;

            // The email is projected inside the query. If no ficha has that Id, FirstOrDefault
            // yields null, which replaces the empty string assigned above.
            email=this.RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == IdFicha).Select(f => f.DatosIdentificacion.Domicilio.Email).FirstOrDefault();

            return email;
        }
    }
}
