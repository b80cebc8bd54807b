/*
 * Carries a FormaPagoTercero's settings: company, code, description, a time interval,
 * month-boundary flags, due-date counts and spacing, the document type, a list of percentage rows
 * and two calculation flags. Only Predefinido and Periodico call the inherited
 * NotifyOfPropertyChange when set; every other property writes its field silently. Nothing here
 * keeps the paired flags or the counts consistent with each other. Choosing between automatic and
 * manual due dates, or between proportional and percentage calculation, is left to whatever code
 * reads these values.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion
{
    [MapFrom(typeof(FormaPagoTercero))]
    public class FormaPagoTerceroDto : BaseDto
    {
        bool predefinido;
        bool periodico;
        EmpresaDto empresa;
        string codigo;
        string descripcion;
        IntervaloTiempoDto intervaloTiempo;
        bool ultimoDiaDeMes;
        bool primerDiaMesSiguiente;
        bool vencimientoAutomatico;
        bool vencimientoManual;
        /// <summary>
        /// These are plain ints with no range checks, so zero or negative values pass through
        /// unchanged.
        /// </summary>
        int vencimientos;
        int plazoPrimerVencimiento;
        int plazosEntreVencimientos;
        TipoDocumentoDto tipoEfecto;
        /// <summary>
        /// The constructor leaves this null, so callers must assign a collection before adding
        /// ImportePorcentualDto rows. Being an ObservableCollection, it reports additions and
        /// removals to its subscribers.
        /// </summary>
        ObservableCollection<ImportePorcentualDto> importesPorcentuales;
        bool calculoProporcional;
        bool calculoPorcentual;

        public FormaPagoTerceroDto()
        {             
        }   
    
        //propiedades
        public EmpresaDto Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        /// <summary>
        /// Under DataAnnotations defaults, Required fails for null, empty or whitespace-only
        /// strings, and the same rule applies to Descripcion.
        /// </summary>
        [Required]
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        [Required]
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public IntervaloTiempoDto IntervaloTiempo
        {
            get { return intervaloTiempo; }
            set { intervaloTiempo = value; }
        }

        public bool UltimoDiaDeMes
        {
            get { return ultimoDiaDeMes; }
            set { ultimoDiaDeMes = value; }
        }

        public bool PrimerDiaMesSiguiente
        {
            get { return primerDiaMesSiguiente; }
            set { primerDiaMesSiguiente = value; }
        }

        public bool Predefinido
        {
            get { return predefinido; }
            set
            {
                predefinido = value;
                // The property name is passed as a literal string, so it must be updated by hand
                // if the property is renamed; Periodico follows the same pattern.
                this.NotifyOfPropertyChange("Predefinido");
            }
        }

        public bool Periodico
        {
            get { return periodico; }

            set
            {
                periodico = value;
                this.NotifyOfPropertyChange("Periodico");
            }
        }

        public bool VencimientoAutomatico
        {
            get { return vencimientoAutomatico; }
            set { vencimientoAutomatico = value; }
        }

        public bool VencimientoManual
        {
            get { return vencimientoManual; }
            set { vencimientoManual = value; }
        }

        public int Vencimientos
        {
            get { return vencimientos; }
            set { vencimientos = value; }
        }

        public int PlazoPrimerVencimiento
        {
            get { return plazoPrimerVencimiento; }
            set { plazoPrimerVencimiento = value; }
        }

        public int PlazosEntreVencimientos
        {
            get { return plazosEntreVencimientos; }
            set { plazosEntreVencimientos = value; }
        }

        public TipoDocumentoDto TipoEfecto
        {
            get { return tipoEfecto; }
            set { tipoEfecto = value; }
        }

        public ObservableCollection<ImportePorcentualDto> ImportesPorcentuales
        {
            get { return importesPorcentuales; }
            set { importesPorcentuales = value; }
        }

        public bool CalculoProporcional
        {
            get { return calculoProporcional; }
            set { calculoProporcional = value; }
        }

        public bool CalculoPorcentual
        {
            get { return calculoPorcentual; }
            set { calculoPorcentual = value; }
        }

        /// <summary>
        /// Joins Codigo and Descripcion with " - ", so code "C1" and description "D" give "C1 - D".
        /// Null values render as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
        
    }
}
