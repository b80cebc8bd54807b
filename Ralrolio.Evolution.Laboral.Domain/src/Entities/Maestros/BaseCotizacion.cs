namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros {
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Globalization;

    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

    /// <summary>
    /// Base para las cotizaciones.
    /// </summary>
    public abstract class BaseCotizacion : ValidatableEntity, ICotizacion {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCotizacion"/> class.
        /// </summary>
        protected internal BaseCotizacion()
        {
        }

        /// <summary>
        /// Gets or sets the ejercicio.
        /// </summary>
        /// <value>
        /// The ejercicio.
        /// </value>
        [DomainSignature]
        public int Ejercicio { get; set; }

        /// <summary>
        /// Gets or sets the mes del Año.
        /// </summary>
        /// <value>
        /// The meses del Año.
        /// </value>
        [DomainSignature]
        public int MesInicioAplicacion { get; set; }

        /// <summary>
        /// Gets or sets the regimen.
        /// </summary>
        /// <value>
        /// The regimen.
        /// </value>
        [DomainSignature]
        [Clonable]
        public virtual Regimen Regimen { get; set; }

        /// <summary>
        /// Gets or sets the contingencias comunes empresa.
        /// </summary>
        /// <value>
        /// The contingencias comunes empresa.
        /// </value>
        public decimal ContingenciasComunesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the contingencias comunes trabajador.
        /// </summary>
        /// <value>
        /// The contingencias comunes trabajador.
        /// </value>
        public decimal ContingenciasComunesTrabajador { get; set; }

        /// <summary>
        /// Gets the contingencias comunes total.
        /// </summary>
        /// <value>
        /// The contingencias comunes total.
        /// </value>
        [NotMapped]
        public decimal ContingenciasComunesTotal { get { return this.ContingenciasComunesEmpresa + this.ContingenciasComunesTrabajador; } }

        /// <summary>
        /// Gets or sets the contingencias comunes exceto incapacidad temporal empresa.
        /// </summary>
        /// <value>
        /// The contingencias comunes exceto incapacidad temporal empresa.
        /// </value>
        public decimal ContingenciasComunesExceptoItEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the contingencias comunes exceto incapacidad temporal trabajador.
        /// </summary>
        /// <value>
        /// The contingencias comunes exceto incapacidad temporal trabajador.
        /// </value>
        public decimal ContingenciasComunesExceptoItTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the contingencias comunes exceto incapacidad temporal total.
        /// </summary>
        /// <value>
        /// The contingencias comunes exceto incapacidad temporal total.
        /// </value>
        public decimal ContingenciasComunesExceptoItTotal { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos indefinidos empresa.
        /// </summary>
        /// <value>
        /// The desempleo contratos indefinidos empresa.
        /// </value>
        public decimal DesempleoContratosIndefinidosEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos indefinidos trabajador.
        /// </summary>
        /// <value>
        /// The desempleo contratos indefinidos trabajador.
        /// </value>
        public decimal DesempleoContratosIndefinidosTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos indefinidos total.
        /// </summary>
        /// <value>
        /// The desempleo contratos indefinidos total.
        /// </value>
        public decimal DesempleoContratosIndefinidosTotal { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo completo empresa.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo completo empresa.
        /// </value>
        public decimal DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo completo trabajador.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo completo trabajador.
        /// </value>
        public decimal DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo completo total.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo completo total.
        /// </value>
        public decimal DesempleoContratosDuracionDeterminadaTiempoCompletoTotal { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo parcial empresa.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo parcial empresa.
        /// </value>
        public virtual decimal DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo parcial trabajador.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo parcial trabajador.
        /// </value>
        public virtual decimal DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the desempleo contratos duracion determinada tiempo parcial total.
        /// </summary>
        /// <value>
        /// The desempleo contratos duracion determinada tiempo parcial total.
        /// </value>
        public virtual decimal DesempleoContratosDuracionDeterminadaTiempoParcialTotal { get; set; }

        /// <summary>
        /// Gets or sets the formacion profesional empresa.
        /// </summary>
        /// <value>
        /// The formacion profesional empresa.
        /// </value>
        public decimal FormacionProfesionalEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the formacion profesional trabajador.
        /// </summary>
        /// <value>
        /// The formacion profesional trabajador.
        /// </value>
        public decimal FormacionProfesionalTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the formacion profesional total.
        /// </summary>
        /// <value>
        /// The formacion profesional total.
        /// </value>
        public decimal FormacionProfesionalTotal { get; set; }

        /// <summary>
        /// Gets or sets the fondo garantia salarial empresa.
        /// </summary>
        /// <value>
        /// The fondo garantia salarial empresa.
        /// </value>
        public decimal FondoGarantiaSalarialEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the fondo garantia salarial trabajador.
        /// </summary>
        /// <value>
        /// The fondo garantia salarial trabajador.
        /// </value>
        public decimal FondoGarantiaSalarialTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the fondo garantia salarial total.
        /// </summary>
        /// <value>
        /// The fondo garantia salarial total.
        /// </value>
        public decimal FondoGarantiaSalarialTotal { get; set; }

        /// <summary>
        /// Gets or sets the horas extra normales empresa.
        /// </summary>
        /// <value>
        /// The horas extra normales empresa.
        /// </value>
        public decimal HorasExtraNormalesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the horas extra normales trabajador.
        /// </summary>
        /// <value>
        /// The horas extra normales trabajador.
        /// </value>
        public decimal HorasExtraNormalesTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the horas extra normales total.
        /// </summary>
        /// <value>
        /// The horas extra normales total.
        /// </value>
        public decimal HorasExtraNormalesTotal { get; set; }

        /// <summary>
        /// Gets or sets the horas extra estructurales empresa.
        /// </summary>
        /// <value>
        /// The horas extra estructurales empresa.
        /// </value>
        public decimal HorasExtraEstructuralesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the horas extra estructurales trabajador.
        /// </summary>
        /// <value>
        /// The horas extra estructurales trabajador.
        /// </value>
        public decimal HorasExtraEstructuralesTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the horas extra estructurales total.
        /// </summary>
        /// <value>
        /// The horas extra estructurales total.
        /// </value>
        public decimal HorasExtraEstructuralesTotal { get; set; }

        /// <summary>
        /// Gets or sets the especial solidaridad empresa.
        /// </summary>
        /// <value>
        /// The especial solidaridad empresa.
        /// </value>
        public decimal EspecialSolidaridadEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the especial solidaridad trabajador.
        /// </summary>
        /// <value>
        /// The especial solidaridad trabajador.
        /// </value>
        public decimal EspecialSolidaridadTrabajador { get; set; }

        /// <summary>
        /// Gets or sets the especial solidaridad total.
        /// </summary>
        /// <value>
        /// The especial solidaridad total.
        /// </value>
        public decimal EspecialSolidaridadTotal { get; set; }

        /// <summary>
        /// Gets or sets the limite maximo mensual bat.
        /// </summary>
        /// <value>
        /// The limite maximo mensual bat.
        /// </value>
        public decimal LimiteMaximoMensualBAT { get; set; }

        /// <summary>
        /// Gets or sets the importe iprem.
        /// </summary>
        /// <value>
        /// The importe iprem.
        /// </value>
        public decimal ImporteIPREM { get; set; }

        /// <summary>
        /// Gets or sets the importe smi.
        /// </summary>
        /// <value>
        /// The importe smi.
        /// </value>
        public decimal ImporteSMI { get; set; }

        /// <summary>
        /// Gets or sets the exceso iprem.
        /// </summary>
        /// <value>
        /// The exceso iprem.
        /// </value>
        public decimal ExcesoIPREM { get; set; }

        /// <summary>
        /// Gets or sets the incremento cotizacion contingecias comunes contratos menos siete dias.
        /// </summary>
        /// <value>
        /// The incremento cotizacion contingecias comunes contratos menos siete dias.
        /// </value>
        public decimal IncrementoCotizacionContingeciasComunesContratosMenosSieteDias { get; set; }

        /// <summary>
        /// Gets or sets the MEI empresa.
        /// </summary>
        /// <value>
        /// The MEI empresa.
        /// </value>
        public decimal EquidadIntergeneracionalMEIEmpresa { get; set; }

        /// <summary>
        /// Gets or sets the MEI trabajador.
        /// </summary>
        /// <value>
        /// The MEI trabajador.
        /// </value>
        public decimal EquidadIntergeneracionalMEITrabajador { get; set; }

        /// <summary>
        /// Gets or sets the MEI total.
        /// </summary>
        /// <value>
        /// The MEI total.
        /// </value>
        public decimal EquidadIntergeneracionalMEITotal { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad empresa tramo1.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad empresa tramo1.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadEmpresaTramo1 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad trabajador tramo1.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad trabajador tramo1.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTrabajadorTramo1 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad total tramo1.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad total tramo1.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTotalTramo1 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad empresa tramo2.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad empresa tramo2.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadEmpresaTramo2 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad trabajador tramo2.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad trabajador tramo2.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTrabajadorTramo2 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad total tramo2.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad total tramo2.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTotalTramo2 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad empresa tramo3.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad empresa tramo3.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadEmpresaTramo3 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad trabajador tramo3.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad trabajador tramo3.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTrabajadorTramo3 { get; set; }

        /// <summary>
        /// Gets or sets the cotizacion adicional solidaridad total tramo3.
        /// </summary>
        /// <value>
        /// The cotizacion adicional solidaridad total tramo3.
        /// </value>
        public decimal CotizacionAdicionalSolidaridadTotalTramo3 { get; set; }


        /// <summary>
        /// Training-contract rates kept in their own entity, which carries its own Ejercicio,
        /// MesInicioAplicacion and Regimen.
        /// </summary>
        public virtual CotizacionFormacion CotizacionFormacion { get; set; }

        /// <summary>
        /// Gets or sets the importe diario exento cotizacion pernocta española.
        /// </summary>
        /// <value>
        /// The importe diario exento cotizacion pernocta española.
        /// </value>
        public decimal ImporteDiarioExentoCotizacionPernoctaEspaña { get; set; }

        /// <summary>
        /// Gets or sets the importe diario exento cotizacion pernocta extranjero.
        /// </summary>
        /// <value>
        /// The importe diario exento cotizacion pernocta extranjero.
        /// </value>
        public decimal ImporteDiarioExentoCotizacionPernoctaExtranjero { get; set; }

        /// <summary>
        /// Gets or sets the importe diario exento cotizacion no pernocta española.
        /// </summary>
        /// <value>
        /// The importe diario exento cotizacion no pernocta española.
        /// </value>
        public decimal ImporteDiarioExentoCotizacionNoPernoctaEspaña { get; set; }

        /// <summary>
        /// Gets or sets the importe diario exento cotizacion no pernocta extranjero.
        /// </summary>
        /// <value>
        /// The importe diario exento cotizacion no pernocta extranjero.
        /// </value>
        public decimal ImporteDiarioExentoCotizacionNoPernoctaExtranjero { get; set; }

        /// <summary>
        /// Gets or sets the importe kilometraje exento cotizacion estatal.
        /// </summary>
        /// <value>
        /// The importe kilometraje exento cotizacion estatal.
        /// </value>
        public decimal ImporteKilometrajeExentoCotizacionEstatal { get; set; }

        /// <summary>
        /// Gets or sets the importe kilometraje exento cotizacion alava.
        /// </summary>
        /// <value>
        /// The importe kilometraje exento cotizacion alava.
        /// </value>
        public decimal ImporteKilometrajeExentoCotizacionAlava { get; set; }

        /// <summary>
        /// Gets or sets the importe kilometraje exento cotizacion vizcaya.
        /// </summary>
        /// <value>
        /// The importe kilometraje exento cotizacion vizcaya.
        /// </value>
        public decimal ImporteKilometrajeExentoCotizacionVizcaya { get; set; }

        /// <summary>
        /// Gets or sets the importe kilometraje exento cotizacion guipuzcoa.
        /// </summary>
        /// <value>
        /// The importe kilometraje exento cotizacion guipuzcoa.
        /// </value>
        public decimal ImporteKilometrajeExentoCotizacionGuipuzcoa { get; set; }

        /// <summary>
        /// Gets or sets the importe kilometraje exento cotizacion navarra.
        /// </summary>
        /// <value>
        /// The importe kilometraje exento cotizacion navarra.
        /// </value>
        public decimal ImporteKilometrajeExentoCotizacionNavarra { get; set; }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // Uses the full BaseCotizacionValidation set, whereas Validate(string) runs only the
            // named rule set.
            return new BaseCotizacionValidation().Validate(this);
        }

        /// <summary>
        /// Validates the specified rule set.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<BaseCotizacion>(new BaseCotizacionValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Formats as year-month - regime, for example "2024-3 - " followed by the Regimen
            // text. This relies on Regimen.ToString.
            return string.Format(CultureInfo.CurrentCulture, "{0}-{1} - {2}", this.Ejercicio, this.MesInicioAplicacion, this.Regimen);
        }
    }
}
