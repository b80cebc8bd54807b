/*
 * Keeps a free-text day-and-hour variation in step with a text field. Every change to Texto
 * updates, creates or removes the VariacionDiaYHoraDto in the shared Variaciones collection. A
 * non-empty text gets the description "<translated type>: <text>", while an empty text removes an
 * existing variation.
 */
using System.Collections.ObjectModel;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    public class GrupoTextoDiaYHoraViewModel : GrupoDiaYHoraBaseModel, IGrupoDiaYHoraModel
    {
        private string texto;

        public GrupoTextoDiaYHoraViewModel(
            ObservableCollection<VariacionBaseDto> variaciones,
            TipoDiaYHoraEnum tipo,
            int anyo,
            MesesDelAnyo mes,
            DatosContratoDto datosContrato,
            DatosIdentificacionDto datosIdentificacion,
            FichaDto ficha,
            ITrabajadorService trabajadorService,
            IEmpresaLaboralService empresaLaboralService,
            ICategoriaService categoriaService)
            : base(variaciones, tipo, anyo, mes, datosContrato, datosIdentificacion, ficha, trabajadorService, empresaLaboralService, categoriaService)
        {
        }

        public string Texto
        {
            get { return texto; }
            set
            {
                // Only a real change raises the notification and updates the variation.
                if (texto != value)
                {
                    texto = value; 
                    NotifyOfPropertyChange(() => Texto);
                    ActualizarVariacion();
                }
            }
        }

        /// <summary>
        /// The text is valid only when it is non-null and non-empty.
        /// </summary>
        public bool EsValido()
        {
            if (string.IsNullOrEmpty(Texto))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The field is reset directly, so no update runs, and the stored text is then applied
        /// through the property. A stored null differs from the empty string, so it goes on to
        /// ActualizarVariacion and reaches the branch for empty text.
        /// </summary>
        protected override void OnInicializar()
        {
            texto = string.Empty;

            if (Variacion != null)
            {
                this.Texto = Variacion.Texto;
            }
        }

        private void ActualizarVariacion()
        {
            // An empty text removes an existing variation from Variaciones; while EsNueva holds,
            // the method just returns.
            if (string.IsNullOrEmpty(this.Texto))
            {
                if (!this.EsNueva)
                {
                    this.Variaciones.Remove(Variacion);
                }
                
                return;
            }

            // The first non-empty text while EsNueva holds creates the variation for this year,
            // month and type and adds it to Variaciones.
            if (EsNueva)
            {
                Variacion = new VariacionDiaYHoraDto { Anyo = this.Anyo, Mes = (int)this.Mes, Tipo = this.Tipo };
                if (!this.Variaciones.Contains(Variacion))
                {
                    this.Variaciones.Add(Variacion);
                }
            }

            Variacion.Texto = this.Texto;

            var tipoComoString = ResourceProviderFactory.TranslateLabel(Tipo.ToString());
            // For example, a translated type label L and the text "turno" give "L: turno".
            Variacion.Descripcion = string.Format("{0}: {1}", tipoComoString, Texto);
        }
    }
}
