/*
 * Records one salary-concept variation for a worker and counts a company's hires, terminations and
 * active workers in a given month. IntroducirVariacion puts a single DTO in a collection, passes
 * it to GenerarVariacion, then reads the stored entity back by key, period and the description it
 * generated. The three counters share the same inclusive month bounds from StartOfMonth and
 * EndOfMonth, and filter workers by the id of the company reached through
 * Trabajador.Empresa.Empresa.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	public partial class TrabajadorService :            
            		BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>,
            		ITrabajadorService
	{		
        public VariacionConceptoSalarialTrabajador IntroducirVariacion(int idTrabajador, ConceptoSalarialConvenioDto concepto,
            decimal importe, int anyo, int mes, ClaveCalculoConceptoSalarial clave = ClaveCalculoConceptoSalarial.W,int numeroFicha=0)
        {

            var variacionesList = new ObservableCollection<VariacionBaseDto>();
            VariacionConceptoSalarialTrabajadorDto variacionDto;
            // The description is built here because the lookup after GenerarVariacion matches on
            // it. The importe is formatted with digit grouping and two decimals, so 1234.5 prints
            // as 1,234.50 under a culture that groups with commas. A null concepto leaves the
            // first placeholder empty.
            variacionDto = new VariacionConceptoSalarialTrabajadorDto { 
                Clave = clave, 
                Concepto = concepto, 
                Importe = importe, 
                Tipo = TipoConceptoSalarialEnum.Concepto, 
                Anyo = anyo, 
                Mes = mes, 
                Descripcion = String.Format("Concepto Bonus ({0}) con Clave (W) e Importe ({1} €)", 
                            (concepto==null?string.Empty:concepto.ToString()), importe.ToString("###,###,###,###,###,###,###,##0.00"))
            };
            variacionesList.Add(variacionDto);
            this.GenerarVariacion(idTrabajador, variacionesList, numeroFicha);

            // The match uses clave, month, year and description only. When several rows match, the
            // highest Id is taken. When none match, FirstOrDefault returns null, so callers
            // receive null.
            var trVariaciones = this.RepositoryFactory.GetAll<VariacionConceptoSalarialTrabajador>().Where(v => 
                v.Clave == clave &&
                v.Mes == mes &&
                v.Anyo == anyo &&
                v.Descripcion.Equals(variacionDto.Descripcion)
                ).OrderByDescending(v => v.Id).FirstOrDefault();

            return trVariaciones;
        }

        public int GetNumeroAltas(Empresa empresa, DateTime periodo)
        {
            int count = 0;
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = periodo.EndOfMonth();

            // This counts contract records (Fichas), not workers, so a worker with two contracts
            // starting in the month adds two. Both month bounds are inclusive.
            count = (this.RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Empresa.Id == empresa.Id)
                .SelectMany(x => x.Fichas).Where(x => x.DatosContrato.FechaAlta >= fechaInicio && x.DatosContrato.FechaAlta <= fechaFin)).Count();
            return count;
        }

        public int GetNumeroBajas(Empresa empresa, DateTime periodo)
        {
            int count = 0;
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = periodo.EndOfMonth();
            // Records with no FechaBaja are excluded, and each record ending within the month adds
            // one.
            count = (this.RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Empresa.Id == empresa.Id)
                .SelectMany(x => x.Fichas).Where(x => x.DatosContrato.FechaBaja.HasValue && x.DatosContrato.FechaBaja.Value >= fechaInicio && x.DatosContrato.FechaBaja.Value <= fechaFin)).Count();
            return count;
        }

        public int GetNumeroTrabajadoresEnAlta(Empresa empresa, DateTime periodo)
        {
            int count = 0;
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = periodo.EndOfMonth();
            // This counts distinct workers, so a worker adds at most one. A record overlaps the
            // month when its FechaAlta is missing or on or before the month's end, and its
            // FechaBaja is missing or on or after the month's start. For example, an open-ended
            // contract that began in an earlier month counts.
            count = (this.RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Empresa.Id == empresa.Id
                && x.Fichas.Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)).Count() > 0)).Count();

            return count;
        }
	}
}
