using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.Threading;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Este metodo movido del proyecto Ralrolio.Evolution.Laboral.Infraestructure.Migrations.Upgrades. Corresponde a parte de una Guid_Cuestion de Altero,
        /// cuyo calculo de complemento no se realizó correctamente para una serie de acumulados debido a que, al repetir el cálculo mediante un script, se produjera un error
        /// que no permitía terminar de culminar tal procedimiento. Lo que se hizo fue depurar los acumulados, creando a su vez un script que creaba la relación idOriginal-idCalculado
        /// y en tantos proyectos, correr un comando de consola para asignar a través de este script los Ids a cada acumulado, porque previamente se habían creado los acumulados
        /// con N Ids erroneos. 
        /// Sin embargo, se observó que el id asignado CreadoPorId0=0 debido a que el acumulado anterior no existía. Ésto generaba un error en el método CalculateAcumuladoIRPF(AcumuladoIRPF acumulado) - variable resultado.
        /// Para evitar la corrección en los scripts se creó el método actual a fin de que se creara un nuevo acumulado no borrado para el mes del acumulado y se nombrara con los mismos ids del
        /// acumulado eliminado (borrado lógico)
        /// </summary>
        /// <param name="anyo">Año a calcular</param>
        /// <returns>Mensajes de error de cada cálculo por Cada Nómina</returns>
        ///
        public string ArreglarAcumuladosAltero(int anyo)
        {
            string Mensaje = string.Empty;
            CalculoAcumuladoIRPF calculoAcIrpf = new CalculoAcumuladoIRPF(null, this.RepositoryFactory);

            #region EliminarAcumulados
            //Eliminación de los acumulados del Año a Corregir
            int mesinicio = 1;
            int mesFin = 12;

            IList<int> Trabajadores = this.RepositoryFactory.GetAll<Ficha>().Select(f => f.Id).ToList();
            foreach (int t in Trabajadores)
            {
                for (int mes = mesinicio; mes <= mesFin; mes++)
                {
                    // Every Ficha gets its accumulations for all twelve months of the year deleted
                    // before anything is recalculated. This runs for every ficha, not only those
                    // with nóminas that year, so the recalculation starts from an empty year.
                    calculoAcIrpf.EliminarAcumuladosIRPF(t, new DateTime(anyo, mes, 1), true);
                }
            }
            #endregion
            #region Recalcular Acumulados
            //Recalcular la nómina del año, mes a mes. En el propio calculo se anualiza automaticamente el mes anterior
            //podía haber más de una nómina por mes.
            for (var mes = mesinicio; mes <= mesFin; mes++)
            {
                // A month can hold several nóminas, and all of them are processed. The match is on
                // the year and month of Sueldo.FechaInicio.
                IList<Nomina> nominasMes = this.RepositoryFactory.GetAll<Nomina>().Where(n => n.FechaInicio.Month == mes && n.FechaInicio.Year == anyo).ToList();
                foreach (Nomina no in nominasMes)
                {
                    try
                    {
                        var acIrpf = calculoAcIrpf.CalculateAcumuladoIRPF(no);
                        this.RepositoryFactory.SaveOrUpdate(acIrpf);

                        // This reads the highest AcumuladoIRPF id right after the save above, so
                        // it relies on that save having assigned the new record the largest id.
                        // The second calculation below then stores that id as its IdOriginal.
                        int maxID = this.RepositoryFactory.GetAll<AcumuladoIRPF>().Select(a => a.Id).Max();

                        //Recalcular y guardar el IdOriginal
                        var acIrpfOriginal = calculoAcIrpf.CalculateAcumuladoIRPF(no);
                        acIrpfOriginal.IdOriginal = maxID;
                        this.RepositoryFactory.SaveOrUpdate(acIrpfOriginal);
                    }

                    catch(ValidationException ex)
                    {
                        // A failure on one nómina adds its message on its own line and moves on to
                        // the next nómina. The method returns an empty string only when every
                        // calculation succeeded.
                        Mensaje = Mensaje + ex.Message + Environment.NewLine;
                    }
                    catch (Exception ex)
                    {
                        Mensaje = Mensaje + ex.Message + Environment.NewLine;
                    }
                }
            }
            #endregion

            return Mensaje;
        }

        public FichaDto NewFicha(TrabajadorDto trabajador)
        {
            FichaDto fichaDto;
            if (trabajador == null)
            {   
                // With no trabajador, a standalone ficha numbered 1 is created. It gets the first
                // company convenio found, or none if there is none.
                var ficha = TrabajadorFactory.CreateFicha(1,GetDefaultClavePercepcionIrpf());

                ficha.DatosIdentificacion.ConvenioColectivo =
                    this.RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioEmpresa>().FirstOrDefault();
                fichaDto = ficha.ProjectedAs<FichaDto>();
            }
            else
            {
                var entity = this.EntityFromDto(trabajador);
                //antes de grabar comprobamos si no se ha dado de baja a alguna ficha, si se compara con la última de las fechas
                ValidarFichasFechaBaja(entity);
                entity.BlockAllFichas();//Para que se traspasen los datos bloqueables aun cuando se haya modificado la ficha directamente antes de guardar y no se haya propagado los cambios
                var nuevaficha = TrabajadorFactory.CreateFicha(entity,GetDefaultClavePercepcionIrpf());
                if (entity.Fichas != null && entity.Fichas.Count > 0)
                {   
                    // The ficha with the highest Numero counts as the latest contract. Its
                    // FechaBaja sets the lowest possible start date for the new ficha.
                    var fechaBajaTrabajador = entity.Fichas.OrderBy(x => x.Numero).LastOrDefault().DatosContrato.FechaBaja;
                    //Al crear una Nueva Ficha, sumarem 1 día al día de fecha de baja, siempre y cuando esta no sea null.
                    if (nuevaficha.DatosContrato.FechaAlta.HasValue &&
                        fechaBajaTrabajador.HasValue &&
                        (fechaBajaTrabajador.Value.StartOfDay() >= nuevaficha.DatosContrato.FechaAlta.Value.StartOfDay()))
                    {
                        // If the previous baja falls on or after the new alta, the alta moves to
                        // the day after the baja, so the two contracts never overlap. For example,
                        // baja 15/03 and alta 10/03 gives alta 16/03. A baja with no value leaves
                        // the alta as it is.
                        nuevaficha.DatosContrato.FechaAlta = fechaBajaTrabajador.Value.StartOfDay().AddDays(1);
                    }
                }

                var condiciones = GetCondicionesCalculoTrabajador();
                foreach (var condicionCalculoTrabajador in condiciones)
                {
                    // Every calculation condition configured for the trabajador is copied onto the
                    // new ficha.
                    nuevaficha.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajador);
                }

                IDispatcher idis = ContainerBootstrapper.Resolve<IDispatcher>();
                // A contribution type is filled in only for the general or non-temporary agrarian
                // regime, and only when none is already set. If no "Normal" type exists,
                // FirstOrDefault leaves the field null.
                if (nuevaficha != null && nuevaficha.DatosIdentificacion != null &&
                    nuevaficha.DatosIdentificacion.CentroTrabajo != null &&
                    nuevaficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null &&
                    nuevaficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null &&
                    nuevaficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value ==RegimenEnum.GeneralOAgrarioNoTemporal &&
                    nuevaficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador==null)
                {
                    nuevaficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador =
                    RepositoryFactory.GetAll<TipoCotizacionTrabajador>().Where(t=>t.Value==TipoCotizacionTrabajadorEnum.CotizacionMensual).FirstOrDefault();
                }

                fichaDto = nuevaficha.ProjectedAs<FichaDto>();
            }
            return fichaDto;
        }

        public FichaListDto FichaListDtoFromFichaDto(FichaDto ficha)
        {
            // Parts that are missing become empty strings, and dates are shown as dd/MM/yyyy, so
            // the list never receives nulls for these fields.
            var fichalistdto = new FichaListDto
                {
                    Id = ficha.Id,
                    Contrato =
                        ficha.DatosContrato != null && ficha.DatosContrato.Contrato != null
                            ? ficha.DatosContrato.Contrato.ToString()
                            : string.Empty,
                    FechaAlta =
                        ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta != null
                            ? ficha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture)
                            : string.Empty,
                    FechaBaja =
                        ficha.DatosContrato != null && ficha.DatosContrato.FechaBaja != null
                            ? ficha.DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture)
                            : string.Empty,
                    Tarifa = ficha.DatosContrato != null
                                 ? GetTarifa(RepositoryFactory.GetById<DatosContrato>(ficha.DatosContrato.Id))
                                 : string.Empty,
                    Categoria = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CategoriaConvenio != null
                                    ? ficha.DatosIdentificacion.CategoriaConvenio.ToString()
                                    : string.Empty,
                    TiempoParcial = ficha.DatosContrato != null && ficha.DatosContrato.ContratoTiempoParcial,
                    Numero = ficha.Numero,
                    IsSalariosTramitacion = ficha.IsSalariosTramitacion,
                    RazonDuplicacion = ficha.RazonDuplicacion
                };
            return fichalistdto;
        }
        /// <summary>
        /// Obtenemos la ficha por id.
        /// </summary>
        /// <param name="id">Identificador de la ficha.</param>
        /// <returns>Dto asociado a la ficha con el id.</returns>
        public FichaDto GetFicha(int id)
        {
            Ficha entity = RepositoryFactory.GetById<Ficha>(id);
              
            if (entity.DatosIrpf == null)
            {
                entity.WithDatosIrpf(DatosIrpfFactory.CreateDatosIrpf());
            }

            // Default regularisation causes are added only when the list is empty, built from the
            // ficha's own ClavePercepcionIrpf. A list that already has entries is left unchanged.
            if (entity.DatosIrpf.CausasAAplicar.Count == 0)
            {
                var datosirpftemp = DatosIrpfFactory.CreateDatosIrpf(entity.DatosIrpf.ClavePercepcionIrpf, false);
                foreach (CausaRegularizacionImporteIrpfCalculado c in datosirpftemp.CausasAAplicar)
                {
                    entity.DatosIrpf.CausasAAplicar.Add(c);
                }
                
            }
            //Se ha creado la antigüedad sin registros, ya que no se salvaba porque todas las entidades son null y por tanto el Merge del repositorio no salvaba la entidad
            if (entity.DatosAntiguedad == null)
            {
                entity.DatosAntiguedad = TrabajadorFactory.CreateDatosAntiguedad();
            }
            // This applies the same default contribution-type rule as NewFicha, so a ficha loaded
            // without a type shows "Normal" under the general regime.
            if (entity != null && entity.DatosIdentificacion != null &&
                entity.DatosIdentificacion.CentroTrabajo != null &&
                entity.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null &&
                entity.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null &&
                entity.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.GeneralOAgrarioNoTemporal &&
                entity.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador == null)
            {
                entity.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador =
                RepositoryFactory.GetAll<TipoCotizacionTrabajador>().Where(t => t.Value == TipoCotizacionTrabajadorEnum.CotizacionMensual).FirstOrDefault();
            }
            // The calculation conditions are worked out on the entity before projection, so the
            // returned DTO includes them.
            CalculateCondicionesCalculo(entity);
            var result = entity.ProjectedAs<FichaDto>(TypeAdapter);
            return result;
        }

    }
}
