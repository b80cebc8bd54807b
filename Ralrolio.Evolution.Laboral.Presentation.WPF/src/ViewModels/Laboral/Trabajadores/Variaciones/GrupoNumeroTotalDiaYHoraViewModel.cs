/*
 * Edits one day-and-hour variation of a worker for a given year and month as a single decimal
 * amount, which counts hours for HorasExtrasNoCompensadas and days for every other type. Setting
 * NumeroDias writes the amount into the shared Variacion and keeps the shared Variaciones
 * collection in step. A positive amount fills the variation, and while EsNueva holds a new one is
 * built and added. A zero or negative amount removes an existing one, except for
 * HorasAntiguoProgInt, which is kept at any amount. OnInicializar loads the amount from an
 * existing variation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    public class GrupoNumeroTotalDiaYHoraViewModel : GrupoDiaYHoraBaseModel, IGrupoDiaYHoraModel
    {        
        public GrupoNumeroTotalDiaYHoraViewModel(ObservableCollection<VariacionBaseDto> variaciones, TipoDiaYHoraEnum tipo,int anyo, MesesDelAnyo mes, DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion,
                                        FichaDto ficha, ITrabajadorService trabajadorService, IEmpresaLaboralService empresaLaboralService, ICategoriaService categoriaService)
            : base(variaciones, tipo, anyo, mes, datosContrato, datosIdentificacion, ficha, trabajadorService, empresaLaboralService, categoriaService)
        {

        }

        /// <summary>
        /// Switches to the hours label only for HorasExtrasNoCompensadas.
        /// </summary>
        public string LabelDiasHoras 
        { 
            get 
            { 
                if (Tipo == TipoDiaYHoraEnum.HorasExtrasNoCompensadas)
                {
                    return ResourceProviderFactory.TranslateLabel("NumeroHoras");
                }
                else
                {
                    return ResourceProviderFactory.TranslateLabel("NumeroDias");
                }
            } 
        }

        private decimal numeroDias;

        public decimal NumeroDias 
        { 
            get 
            {
                return this.numeroDias;
            }
            set
            {
                // An equal value returns early, so nothing is notified and Variaciones is left as
                // it is.
                if (this.numeroDias == value)
                {
                    return;
                }
                this.numeroDias = value;

                this.NotifyOfPropertyChange(() => this.NumeroDias);

                // Runs after the notification, so each distinct value is pushed into Variacion and
                // Variaciones.
                ActualizarVariacion();                                  
            }
        }

        private void ActualizarVariacion()
        {
            // HorasAntiguoProgInt passes this check at any amount, including zero.
            if (NumeroDias <= 0 && Tipo != TipoDiaYHoraEnum.HorasAntiguoProgInt)
            {   
                // A new variation may not be in the collection yet, so only an existing one is
                // removed.
                if (!EsNueva)
                {
                    this.Variaciones.Remove(this.Variacion);
                }

                return;
            }

            if (EsNueva)
            {
                // Replaces whatever Variacion held with a new object carrying the current year,
                // the month as its integer value, and the type.
                Variacion = new VariacionDiaYHoraDto() { Anyo = this.Anyo, Mes = (int)this.Mes, Tipo = Tipo };

                // Keeps the same instance from being added twice.
                if (!this.Variaciones.Contains(this.Variacion))
                {                
                    this.Variaciones.Add(this.Variacion);
                }
            }

            var strTipo = ResourceProviderFactory.TranslateLabel(Tipo.ToString());
            
            // Only one total carries the amount and the other is zeroed. For example, 2.5 for
            // HorasExtrasNoCompensadas gives TotalHoras 2.5 and TotalDias 0.
            if (Tipo == TipoDiaYHoraEnum.HorasExtrasNoCompensadas)
            {                
                Variacion.TotalHoras = this.NumeroDias;
                Variacion.TotalDias = decimal.Zero;
                Variacion.Descripcion = string.Format("{0} horas de {1}", this.NumeroDias, strTipo);
            }
            else
            {
                Variacion.TotalDias = this.NumeroDias;
                Variacion.TotalHoras = decimal.Zero;
                Variacion.Descripcion = string.Format("{0} días de {1}", this.NumeroDias, strTipo);
            }                                    
        }

        /// <summary>
        /// Uses the same rule that ActualizarVariacion uses to drop a variation.
        /// </summary>
        public bool EsValido()
        {
            if (NumeroDias <= 0 && Tipo != TipoDiaYHoraEnum.HorasAntiguoProgInt)
            {
                return false;
            }

            return true;
        }

        protected override void OnInicializar()
        {
            // Sets the field directly, so no update runs. The setter below then acts only if the
            // stored total is not zero.
            this.numeroDias = 0;

            if (this.Variacion != null)
            {
                if (Tipo == TipoDiaYHoraEnum.HorasExtrasNoCompensadas)
                {
                    this.NumeroDias = Variacion.TotalHoras;
                }
                else
                {
                    this.NumeroDias = Variacion.TotalDias;
                }
            }
            else
            {
                if (Tipo == TipoDiaYHoraEnum.HorasAntiguoProgInt)
                {
                    // The amount is 0 here, but this type is not dropped, so the variation is
                    // filled at zero.
                    ActualizarVariacion();
                }
            }

            // The label depends on Tipo, so it is refreshed once initialization is done.
            NotifyOfPropertyChange(() => LabelDiasHoras);
        }

    }
}
