using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class NominaDto : BaseDto
    {
        public NominaDto()
        {

        }

        /// <summary>
        /// Logo de la empresa
        /// </summary>
        public FileDto LogoEmpresa { get; set; }

        /// <summary>
        /// Firma de la empresa
        /// </summary>
        public FileDto FirmaEmpresa { get; set; }

        /// <summary>
        /// Nombre completo de la empresa 
        /// </summary>
        public string NombreEmpresa { get; set; }

        /// <summary>
        /// Domicilio completo del empresa 
        /// </summary>
        public string DomicilioEmpresa { get; set; }

        /// <summary>
        /// Domicilio del centro de trabajo
        /// </summary>
        public string DomicilioCentro { get; set; }

        /// <summary>
        /// Localidad de la empresa 
        /// </summary>
        public string LocalidadEmpresa { get; set; }

        /// <summary>
        /// Provincia dela empresa 
        /// </summary>
        public string ProvinciaEmpresa { get; set; }

        /// <summary>
        /// Número de inscripción a la seguridad social de la empresa 
        /// </summary>
        public string NumeroInscripcionSeguridadSocialEmpresa { get; set; }

        /// <summary>
        /// Nif/Cif de la empresa 
        /// </summary>
        public string NifCifEmpresa { get; set; }

        /// <summary>
        /// Texto que se imprime en el pie de pagina
        /// </summary>
        public string DatosPie { get; set; }

        /// <summary>
        /// Texto que se imprime en el pie de pagina (información)
        /// </summary>
        public string DatosPieInformacion { get; set; }

        /// <summary>
        /// Texto que se imprime al final de las nominas que se usan en la pantalla de generar
        /// nominas especiales
        /// </summary>
        public string TextoEspecialNomina { get; set; }

        /// <summary>
        /// Texto que se imprime al final de las nominas que se usan en la pantalla de generar
        /// nominas especiales antes del texto TextoEspecialNomina
        /// </summary>
        public string TextoEspecialNominaUno { get; set; }

        /// <summary>
        /// Texto que se imprime al final de las nominas que se usan en la pantalla de generar
        /// nominas especiales despues del texto TextoEspecialNomina
        /// </summary>
        public string TextoEspecialNominaDos { get; set; }

        /// <summary>
        /// Indica si no se deben de imprimirse los conceptos salariales que puedan estar afectados por el texto Base de IRPF.
        /// </summary>
        public bool NoImprimirDesgloseConceptosSalariales { get; set; }

        /// <summary>
        /// Codigo del centro de trabajo donde trabaja el trabajador
        /// </summary>
        public string CodigoCentroTrabajo { get; set; }

        /// <summary>
        /// Nombre del centro de trabajo donde trabaja
        /// </summary>
        public string NombreCentroTrabajo { get; set; }

        /// <summary>
        /// Nombre completo del empresa y su centro de trabajo
        /// </summary>
        public string NombreEmpresayCentro { get; set; }

        /// <summary>
        /// Dirección del centro de trabajo
        /// </summary>
        public string DireccionCentro { get; set; }

        /// <summary>
        /// Código postal del centro de trabajo
        /// </summary>
        public string CodigoPostalCentro { get; set; }

        /// <summary>
        /// Localidad del centro de trabajo
        /// </summary>
        public string LocalidadCentro { get; set; }

        /// <summary>
        /// Provincia del cenetro de trabajo
        /// </summary>
        public string ProvinciaCentro { get; set; }

        /// <summary>
        /// Código de la empresa (código contable)
        /// </summary>
        public string CodigoEmpresa { get; set; }

        /// <summary>
        /// Código del trabajador
        /// </summary>
        public string CodigoTrabajador { get; set; }

        /// <summary>
        /// Código del primer departamento del trabajador
        /// </summary>
        public string CodigoPrimerDepartamento { get; set; }

        /// <summary>
        /// Tipo de recibo de nómina del trabajador
        /// </summary>
        public TipoReciboNominaEnum TipoReciboNomina { get; set; }

        /// <summary>
        /// contatena el codigo de empresa + "." + codigo de centrode trabajo  + "-" + codigo del trabajador
        /// </summary>
        public string CodEmpresaCodCentroCodTrabajador
        {
            get
            {
                // Separators appear only after non-empty codes. For example, "01" + "02" + "123"
                // gives "01.02-123", and an empty centre gives "01.123".
                return CodigoEmpresa + AnyadirPunto(CodigoEmpresa) + CodigoCentroTrabajo + AnyadirGuion(CodigoCentroTrabajo) + CodigoTrabajador;
            } 
        }

        /// <summary>
        /// Texto que se puede mostrar si el campo on Nomina del concepto
        /// sea Tipo Finiquito
        /// </summary>
        public string TextoCartaFiniquito { get; set; }

        /// <summary>
        /// Texto que se puede mostrar si el campo on Nomina del concepto
        /// sea Finiquito
        /// </summary>
        public string TextoNotificacionFinContrato { get; set; }

        /// <summary>
        /// Nombre del trabajador
        /// </summary>
        public string NombreTrabajador { get; set; }

        /// <summary>
        /// Primer apellido del trabajador
        /// </summary>
        public string Apellido { get; set; }

        /// <summary>
        /// Segundo apellido del trabajador
        /// </summary>
        public string SegundoApellido { get; set; }

        /// <summary>
        /// Nombre y apellidos de la empresa
        /// </summary>
        public string NombreT { get; set; }

        /// <summary>
        /// Domicilio del trabajador
        /// </summary>
        public string DomicilioTrabajador { get; set; }

        /// <summary>
        /// Código postal del trabajador
        /// </summary>
        public string CodigoPostalTrabajador { get; set; }

        /// <summary>
        /// Localidad del trabajador
        /// </summary>
        public string LocalidadTrabajador { get; set; }

        /// <summary>
        /// Provincia del trabajador
        /// </summary>
        public string ProvinciaTrabajador { get; set; }

        /// <summary>
        /// Número de matricula del trabajador dentro de la empresa
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        /// Calculo automático, si hay una fecha de alta mostrará
        /// la misma, sino mostrará la fecha de antigüedad
        /// </summary>
        public DateTime? AntiguedadAlta
        {
            get
            {
                // The hire date takes priority over the seniority date. EtiquetaAntiguedadAlta
                // uses the same rule to pick the matching label.
                return this.Alta.HasValue ? this.Alta : this.Antiguedad;
            }
        }

        /// <summary>
        /// Fecha de antigüedad del trabajador
        /// </summary>
        public DateTime? Antiguedad { get; set; }

        /// <summary>
        /// Fecha de alta del trabajador
        /// </summary>
        public DateTime? Alta { get; set; }

        /// <summary>
        /// Sección del trabajador
        /// </summary>
        public string Seccion { get; set; }

        /// <summary>
        /// Nif/Nie del trabajador
        /// </summary>
        public string NifNieTrabajador { get; set; }

        /// <summary>
        /// Tipo de categorias profesional
        /// </summary>
        public string Categoria { get; set; }

        /// <summary>
        /// Puesto de trabajo del trabajador
        /// </summary>
        public string PuestoTrabajo { get; set; }

        private string categoriaOrPuestoTrabajo {get;set;}

        public string CategoriaOrPuestoTrabajo
        {
            get
            {
                // Display is capped at 21 characters, and a null stored value reads as an empty
                // string.
                return categoriaOrPuestoTrabajo.Safe().SubstringSafe(0, 21);
            }
            set
            {
                if (value != categoriaOrPuestoTrabajo)
                    this.categoriaOrPuestoTrabajo = value;
            }
        }

        /// <summary>
        /// Contrato del trabajador
        /// </summary>
        public string Contrato { get; set; }

        /// <summary>
        /// Código del contrato del trabajador, la propiedad Contrato
        /// contiene el código y la descripción del contrato
        /// </summary>
        public string CodigoContrato
        {
            get
            {
                if (string.IsNullOrEmpty(this.Contrato))
                    return string.Empty;

                int posicionEspacio = this.Contrato.IndexOf(" ");

                // The code is the text before the first space. For example, "100 Indefinido" gives
                // "100", and a value with no space is returned trimmed as a whole.
                return posicionEspacio < 0 ? this.Contrato.Trim() : this.Contrato.Substring(0, posicionEspacio).Trim();
            } 
        }

        /// <summary>
        /// Bases de cotización de contingencias comunes
        /// </summary>
        public decimal BaseSeguridadSocial { get; set; }

        /// <summary>
        /// Bases de cotización de accidentes de material
        /// </summary>
        public decimal BaseAccidentesTrabajo { get; set; }

        /// <summary>
        /// Grupo de tarifa que se le aplican al trabajador
        /// </summary>
        public string GrupoTarifa { get; set; }

        /// <summary>
        /// Periodo de liquidación
        /// </summary>
        public string PeriodoLiquidacion { get; set; }
       
        /// <summary>
        /// Mes de liquidación en formato nominal
        /// </summary>
        public string PeriodoLiquidacionMesNombre { get; set; }

        /// <summary>
        /// Información sobre el número de dias
        /// </summary>
        public decimal NumeroDias { get; set; }

        /// <summary>
        /// Información sobre el número de horas
        /// </summary>
        public decimal? NumeroHoras { get; set; }

        /// <summary>
        /// Dias cotizados
        /// </summary>
        public decimal DiasCotizados { get; set; }

        /// <summary>
        /// Dias devengados
        /// </summary>
        public decimal DiasDevengados { get; set; }

        /// <summary>
        /// Importe mensual de contingencias comunes
        /// </summary>
        public decimal ImporteMensualCC { get; set; }

        /// <summary>
        /// Separado de las pagas extras para las de más regular
        /// </summary>
        public decimal ImportePagasDistribuidas { get; set; }

        /// <summary>
        /// Importe de la prorrata de las pagas extraordinaias que se reparten
        /// el las pagas ordinarias
        /// </summary>
        public decimal ImporteProrrata { get; set; }

        /// <summary>
        /// Base por contingencias comunes de expediente de regulación de empleo
        /// </summary>
        public decimal BCCERE { get; set; }

        /// <summary>
        /// Base por contingencias profesionales de expediente de regulación de empleao
        /// </summary>
        public decimal BCPERE { get; set; }

        /// <summary>
        /// Base de incapacidad temporal, combinación de la base de cc y la base de cp
        /// </summary>
        public decimal BaseIncapacidadTemporal { get; set; }

        /// <summary>
        /// Importe cotizado por el minimo en la base de CC
        /// </summary>
        public decimal ImporteCotizadoBaseMinimaCC { get; set; }

        /// <summary>
        /// Importe cotizado por el minimo en la base de CP
        /// </summary>
        public decimal ImporteCotizadoBaseMinimaCP { get; set; }

        /// <summary>
        /// Importe de la indemnización
        /// </summary>
        public decimal Indeminizacion { get; set; }

        /// <summary>
        /// Número de afiliación a la seguridad social del trabajador (número de la tarjeta)
        /// </summary>
        public string NumeroAfiliacionSeguridadSocial { get; set; }

        /// <summary>
        /// Fecha de creación de la nómina
        /// </summary>
        public DateTime FechaCreacion { get; set; }

        /// <summary>
        /// Fecha de inicio del periodo de liquidación
        /// </summary>
        public DateTime FechaInicio { get; set; }

        /// <summary>
        /// Fecha de fin del periodo de liquidación
        /// </summary>
        public DateTime FechaFin { get; set; }

        /// <summary>
        /// Fecha de firma del recibo de nómina
        /// </summary>
        public DateTime FechaFirma { get; set; }

        /// <summary>
        /// Total de todos los conceptos devengados
        /// </summary>
        public decimal TotalDevengos { get; set; }

        /// <summary>
        /// Identificador de la base de datos del empresa
        /// </summary>
        public int IdEmpresa { get; set; }

        /// <summary>
        /// Identificador de la base de datos del empresa laboral
        /// </summary>
        public int IdEmpresaLaboral { get; set; }

        /// <summary>
        /// Identificador de la base de datos del centro de trabajo
        /// </summary>
        public int IdCentro { get; set; }

        /// <summary>
        /// Identificador de la base de datos del trabajador
        /// </summary>
        public int IdTrabajador { get; set; }

        /// <summary>
        /// Identificador de la base de datos de la ficha sobre la que se ha creado la nomina
        /// </summary>
        public int IdFicha { get; set; }

        /// <summary>
        /// Número de ficha del trabajador
        /// </summary>
        public int NumeroFicha { get; set; }

        /// <summary>
        /// Flag que indica si el recibo de nómina tiene conceptos asociados y hay que
        /// imprimirlos todos
        /// </summary>
        public bool ImprimirConceptosAsociados { get; set; }

        /// <summary>
        /// Total de devengos del recibo paga extra
        /// </summary>
        public decimal? TotalDevengosPagaExtra
        {
            get
            {
                // Extra-pay slips printed separately are excluded. The result is null only when
                // there is no extra-pay list, and an empty list gives 0.
                return RecibosPagaExtra != null ? RecibosPagaExtra.Where(r => !r.ReciboSeparado).Sum(r => r.TotalDevengos) : (decimal?)null;
            }
        }

        /// <summary>
        /// Recibos de paga extra con recibo separado
        /// </summary>
        public IList<NominaDto> RecibosPagaExtraConReciboSeparado
        {
            get
            {
                return RecibosPagaExtra == null ? new List<NominaDto>() : RecibosPagaExtra.Where(p => p.ReciboSeparado).ToList();
            }
        }

        /// <summary>
        /// Indica si tiene recibos de nomina de pagas extras separados
        /// </summary>
        public bool HasRecibosPagaExtra
        {
            get
            {
                return RecibosPagaExtraConReciboSeparado.Count() > 0;
            }
        }

        /// <summary>
        /// Total de devengos del recibo del finiquito
        /// </summary>
        public decimal? TotalDevengosFiniquito
        {
            get
            {
                // The result is null when there is no settlement or when it is printed separately,
                // so the report can hide the column.
                return this.ReciboFiniquito == null
                    ? (decimal?)null :
                    this.ReciboFiniquito.ReciboSeparado
                        ? (decimal?)null
                        : this.ReciboFiniquito.TotalDevengos;
            }
        }

        /// <summary>
        /// Total da los devengos de los conceptos salariales
        /// </summary>
        public decimal? TotalDevengosAll
        {
            get
            {
                return ConceptosSalariales.Sum(x => x.Devengo.Redondear());
            }
        }

        /// <summary>
        /// Total de base por contingencias comunes
        /// </summary>
        public decimal? TotalBaseSeguridadSocial
        {
            get
            {
                var conceptosContingenciasComunesAportacionEmpresa = (Conceptos ?? new List<ConceptoDto>()).Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).ToList();

                decimal? total = 0;

                if (conceptosContingenciasComunesAportacionEmpresa != null)
                {
                    if (conceptosContingenciasComunesAportacionEmpresa.Count > 0)
                    {
                        foreach(ConceptoDto concepto in conceptosContingenciasComunesAportacionEmpresa)
                        {
                            // The base is read through a cast to ConceptoAportacionEmpresaDto. Any
                            // item with code 601 of a different type would fail here.
                            total += (concepto as ConceptoAportacionEmpresaDto).Base;
                        }
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Total de base de accidentes de trabajo
        /// </summary>
        public decimal? TotalBaseAccidentesTrabajo
        {
            get
            {
                var conceptosBasesAccidentesTrabajo = this.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString()).ToList();

                return conceptosBasesAccidentesTrabajo.Sum(x => x.Base);
            }
        }

        /// <summary>
        /// Total de base de retencion de IRPF
        /// </summary>
        public decimal? TotalBaseIRPF
        {
            get
            {
                var conceptosRetencionIRPF = ConceptosSalariales.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString()).ToList();

                return conceptosRetencionIRPF.Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// Total de devengos de todos los recibos
        /// </summary>
        public decimal TotalDevengosDeTodosLosRecibos
        {
            get
            {
                // This sums through nested slips recursively and includes separately printed slips
                // too, unlike TotalDevengosPagaExtra, which skips them.
                return
                this.TotalDevengos +
                (this.ReciboFiniquito == null ? 0 : this.ReciboFiniquito.TotalDevengosDeTodosLosRecibos) +
                (this.RecibosPagaExtra == null || this.RecibosPagaExtra.Count == 0 ? 0 : this.RecibosPagaExtra.Sum(r => r.TotalDevengosDeTodosLosRecibos))

                ;
            }
        }

        /// <summary>
        /// Deducciones a la nomina
        /// </summary>
        public decimal TotalDeducciones { get; set; }

        /// <summary>
        /// Total de deducciones del recibo paga extra
        /// </summary>
        public decimal? TotalDeduccionesPagaExtra
        {
            get
            {
                return RecibosPagaExtra != null ? RecibosPagaExtra.Where(r => !r.ReciboSeparado).Sum(r => r.TotalDeducciones) : (decimal?)null;
            }
        }

        /// <summary>
        /// Total de deducciones del recibo de nómina del finiquito
        /// </summary>
        public decimal? TotalDeduccionesFiniquito
        {
            get
            {
                return this.ReciboFiniquito == null
                         ? (decimal?)null :
                         this.ReciboFiniquito.ReciboSeparado
                             ? (decimal?)null
                             : this.ReciboFiniquito.TotalDeducciones;
            }
        }

        /// <summary>
        /// Total de las deducciones de los conceptos salariales
        /// </summary>
        public decimal? TotalDeduccionesAll
        {
            get
            {
                return ConceptosSalariales.Sum(x => x.Deduccion.Redondear());
            }
        }

        /// <summary>
        /// Total de todoas las deducciones
        /// </summary>
        public decimal TotalDeduccionesDeTodosLosRecibos
        {
            get
            {
                return
                 this.TotalDeducciones +
                 (this.ReciboFiniquito == null ? 0 : this.ReciboFiniquito.TotalDeduccionesDeTodosLosRecibos) +
                 (this.RecibosPagaExtra == null || this.RecibosPagaExtra.Count == 0 ? 0 : this.RecibosPagaExtra.Sum(r => r.TotalDeduccionesDeTodosLosRecibos))

                 ;
            }
        }

        /// <summary>
        /// Resultado de la nomina
        /// </summary>
        public decimal LiquidoPercibir { get; set; }

        /// <summary>
        /// Liquido a percibir por el recibo de nómina de la paga extra
        /// </summary>
        public decimal? LiquidoPercibirPagaExtra
        {
            get
            {
                return RecibosPagaExtra != null ? RecibosPagaExtra.Where(r => !r.ReciboSeparado).Sum(r => r.LiquidoPercibir) : (decimal?)null;
            }
        }

        /// <summary>
        /// Liquido a percibir por el recibo de nómina del finiquito
        /// </summary>
        public decimal? LiquidoPercibirFiniquito
        {
            get
            {
                return this.ReciboFiniquito == null
                    ? (decimal?)null :
                    this.ReciboFiniquito.ReciboSeparado
                        ? (decimal?)null
                        : this.ReciboFiniquito.LiquidoPercibir;
            }
        }

        /// <summary>
        /// Resultado de la nomina
        /// </summary>
        public decimal? LiquidoPercibirTotal
        {
            get
            {
                // This is the net amount after merging extra-pay and settlement items. Each
                // accrual and deduction is rounded before summing.
                return
                    this.TotalDevengosAll.Value - this.TotalDeduccionesAll.Value
                ;
            }
        }

        /// <summary>
        /// Conceptos de salariales y de aportación de empresa
        /// </summary>
        public IList<ConceptoDto> Conceptos { get; set; }

        /// <summary>
        /// Datos del calculo de la nomina
        /// </summary>
        public DatosCalculoNominaDto DatosCalculoNomina { get; set; }

        /// <summary>
        /// Conceptos de aportación de la empresa
        /// </summary>
        public IList<ConceptoAportacionEmpresaDto> ConceptosAportacionesEmpresa
        {
            get
            {
                List<ConceptoAportacionEmpresaDto> result = new List<ConceptoAportacionEmpresaDto>();

                if (this.Conceptos == null)
                    return result;

                ConceptoAportacionEmpresaDto conceptoAportacionEmpresa;
                foreach (var c in this.Conceptos)
                {
                    conceptoAportacionEmpresa = c as ConceptoAportacionEmpresaDto;

                    // Code 601 (common contingencies) and code 609 are left out of this list, as
                    // are overtime items, which have their own section. Code 601 is totalled
                    // separately in TotalBaseSeguridadSocial.
                    if (conceptoAportacionEmpresa == null ||
                        conceptoAportacionEmpresa.IsHoraExtra ||
                        conceptoAportacionEmpresa.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString() ||
                        conceptoAportacionEmpresa.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())
                        continue;

                    result.Add(conceptoAportacionEmpresa);
                }

                List<ConceptoAportacionEmpresaDto> resultUnificado = new List<ConceptoAportacionEmpresaDto>();

                if (result != null && result.Count > 0)
                {
                    // The list is sorted before merging because
                    // UnificarConceptosAportacionEmpresaDuplicados only skips duplicates that sit
                    // next to each other.
                    resultUnificado = UnificarConceptosAportacionEmpresaDuplicados(result.OrderBy(x => x.CodigoEntero).ToList());
                }

                return resultUnificado.OrderBy(x => x.CodigoEntero).ToList();
            }
        }

        /// <summary>
        /// Conceptos de aportación de la empresa para el resumen de nómina
        /// </summary>
        public IList<ConceptoAportacionEmpresaDto> ConceptosAportacionesEmpresaResumenNomina
        {
            get
            {
                List<ConceptoAportacionEmpresaDto> result = new List<ConceptoAportacionEmpresaDto>();

                if (this.Conceptos == null)
                    return result;

                ConceptoAportacionEmpresaDto conceptoAportacionEmpresa;
                foreach (var c in this.Conceptos)
                {
                    conceptoAportacionEmpresa = c as ConceptoAportacionEmpresaDto;

                    if (conceptoAportacionEmpresa == null ||
                        conceptoAportacionEmpresa.IsHoraExtra)
                        continue;

                    result.Add(conceptoAportacionEmpresa);
                }

                return result.OrderBy(x => x.CodigoEntero).ToList();
            }
        }


        public IList<AportacionContingenciasProfesionales> AportacionesEmpresa
        {
            get
            {
                List<AportacionContingenciasProfesionales> resultado = new List<AportacionContingenciasProfesionales>();

                if (this.ConceptosAportacionesEmpresa.Count > 0)
                {
                    foreach (var r in this.ConceptosAportacionesEmpresa)
                    {
                        // The settlement's professional-contingency amounts are merged only when
                        // its slip is not printed separately. Each code 602 to 606 pairs with the
                        // settlement code eight higher, from 610 to 614: bases and contributions
                        // are added, and the rate of the normal slip is kept.
                        if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                        {
                            if (r.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString())
                            {
                                var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault();
                                // If the settlement slip has no matching code, this row is shown
                                // without the settlement amounts.
                                if (concepto != null)
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base + concepto.Base, r.Porcentaje, r.Aportacion + concepto.Aportacion));
                                else
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                            }
                            else if (r.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString())
                            {
                                var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault();
                                if (concepto != null)
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base + concepto.Base, r.Porcentaje, r.Aportacion + concepto.Aportacion));
                                else
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                            }
                            else if (r.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString())
                            {
                                var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault();
                                if (concepto != null)
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base + concepto.Base, r.Porcentaje, r.Aportacion + concepto.Aportacion));
                                else
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                            }
                            else if (r.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())
                            {
                                var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault();
                                if (concepto != null)
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base + concepto.Base, r.Porcentaje, r.Aportacion + concepto.Aportacion));
                                else
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                            }
                            else if (r.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())
                            {
                                var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault();
                                if (concepto != null)
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base + concepto.Base, r.Porcentaje, r.Aportacion + concepto.Aportacion));
                                else
                                    resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                            }
                            else
                                resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                        }
                        else
                            resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                    }
                }
                else
                {
                    // When there are no contributions, placeholder rows with labels only keep the
                    // section layout in place.
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionITEmpresa")));
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionIMS")));
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionDesempleo")));
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionFP")));
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionFogasa")));
                }

                // The first row carries the section title, so the printed slip always shows
                // heading 2 even when there are no rows.
                if (resultado.Count == 0)
                {
                    var concepto = new AportacionContingenciasProfesionales();
                    concepto.Titulo = "2. Contingencias profesionales";
                    resultado.Add(concepto);
                }
                else
                    resultado[0].Titulo = "2. Contingencias profesionales";

                return resultado;
            }
        }

        /// <summary>
        /// Conceptos de aportación de la empresa de hora extra
        /// </summary>
        private IList<ConceptoAportacionEmpresaDto> ConceptosAportacionHorasExtra
        {
            get
            {
                List<ConceptoAportacionEmpresaDto> result = new List<ConceptoAportacionEmpresaDto>();

                if (this.Conceptos == null)
                    return result;

                ConceptoAportacionEmpresaDto conceptoAportacionEmpresa;
                foreach (var c in this.Conceptos)
                {
                    conceptoAportacionEmpresa = c as ConceptoAportacionEmpresaDto;

                    if (conceptoAportacionEmpresa == null ||
                        !conceptoAportacionEmpresa.IsHoraExtra)
                        continue;

                    result.Add(conceptoAportacionEmpresa);
                }

                List<ConceptoAportacionEmpresaDto> resultUnificado = new List<ConceptoAportacionEmpresaDto>();

                if (result != null && result.Count > 0)
                {
                    resultUnificado = UnificarConceptosAportacionEmpresaDuplicados(result.OrderBy(x => x.CodigoEntero).ToList());
                }

                return resultUnificado;
            }
        }

        /// <summary>
        /// Conceptos de la aportación empresarial de horas extra
        /// </summary>
        public IList<AportacionContingenciasProfesionales> ConceptosHorasExtra
        {
            get
            {
                List<AportacionContingenciasProfesionales> resultado = new List<AportacionContingenciasProfesionales>();

                if (this.ConceptosAportacionHorasExtra.Count > 0)
                {
                    foreach (var r in this.ConceptosAportacionHorasExtra)
                    {
                        resultado.Add(new AportacionContingenciasProfesionales(r.Descripcion, r.Base, r.Porcentaje, r.Aportacion));
                    }
                }
                else
                {
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionAdicionalHorasExtra")));
                    resultado.Add(new AportacionContingenciasProfesionales(ResourceProviderFactory.TranslateLabel("AportacionAdicionalHorasExtraEstructurales")));
                }

                
                // The first row carries heading 3, as in the other contribution sections.
                if (resultado.Count == 0)
                {
                    var concepto = new AportacionContingenciasProfesionales();
                    concepto.Titulo = "3. Base de cot. adicional por horas extras";
                    resultado.Add(concepto);
                }
                else
                    resultado[0].Titulo = "3. Base de cot. adicional por horas extras";

                return resultado;
            }
        }

        /// <summary>
        /// Conceptos salariales
        /// </summary>
        public IList<ConceptoSalarialNominaDto> ConceptosSalariales
        {
            get
            {
                List<ConceptoSalarialNominaDto> result = new List<ConceptoSalarialNominaDto>();

                if (this.Conceptos == null)
                    return result;

                ConceptoSalarialNominaDto c, cAAsociar;
                foreach (var conceptoConImporte in this.Conceptos)
                {
                    c = conceptoConImporte as ConceptoSalarialNominaDto;

                    if (c == null || !c.HasDevengoODeduccionOIndemnizacion)
                        continue;

                    // When associated items are to be printed, the parent is replaced by its own
                    // children that have amounts, and the parent itself is not added.
                    if (conceptoConImporte.ConceptosAsociados != null && conceptoConImporte.ConceptosAsociados.Count > 0 && this.ImprimirConceptosAsociados)
                    {
                        foreach (var subconceptoConImporte in c.ConceptosAsociados)
                        {
                            cAAsociar = subconceptoConImporte as ConceptoSalarialNominaDto;

                            if (cAAsociar != null && cAAsociar.HasDevengoODeduccionOIndemnizacion)
                                result.Add(cAAsociar);
                        }
                    }
                    else
                        result.Add(c);
                }

                // A settlement or extra-pay slip that is not printed separately has its items
                // merged into this slip. Its own ConceptosSalariales already includes any nested
                // slips, so the merge works recursively.
                if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                    result.AddRange(this.ReciboFiniquito.ConceptosSalariales);

                if (this.RecibosPagaExtra != null && this.RecibosPagaExtra.Any(x => !x.ReciboSeparado))
                    result.AddRange(this.RecibosPagaExtra.Where(x => !x.ReciboSeparado).SelectMany(c => c.ConceptosSalariales));

                // Sorting by CodigoEntero lets UnificarConceptosDuplicados merge neighbouring
                // duplicates.
                result = result.OrderBy(x => x.CodigoEntero).ToList();

                return result;
            }
        }

        /// <summary>
        /// Todos los conceptos salariales que sean Devengo
        /// </summary>
        public IList<ConceptoSalarialNominaDto> Devengos
        {
            get
            {
                return ConceptosSalarialesUnificados.Where(x => x.Devengo > 0).ToList();
            }
        }

        /// <summary>
        /// Todos los conceptos salariales que sean Deduccion
        /// </summary>
        public IList<ConceptoSalarialNominaDto> Deducciones
        {
            get
            {
                return ConceptosSalarialesUnificados.Where(x => x.Deduccion > 0).ToList();
            }
        }

        /// <summary>
        /// Todos los conceptos salariales que sean Devengo ó Deduccion, pero unificados si estan duplicados
        /// </summary>
        public IList<ConceptoSalarialNominaDto> ConceptosSalarialesUnificados
        {
            get
            {
                List<ConceptoSalarialNominaDto> result = new List<ConceptoSalarialNominaDto>();

                if (this.ConceptosSalariales != null && this.ConceptosSalariales.Count > 0)
                {
                    result = UnificarConceptosDuplicados(this.ConceptosSalariales.ToList());
                }

                return result;

            }
        }

        /// <summary>
        /// Conceptos de aportación de la empresa para la seguridad social
        /// </summary>
        public IList<AportacionContingenciasComunes> AportacionesContingenciasComunes
        {
            get
            {
                List<AportacionContingenciasComunes> resultado = new List<AportacionContingenciasComunes>();

                resultado.Add(new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("ImporteRemuneracionMensual"), this.ImporteMensualCC));
                resultado.Add(new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("ImportePagasExtraDistribuidas"), this.ImportePagasDistribuidas));
                resultado.Add(new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("ImporteProrrataPagasExtra"), this.ImporteProrrata));
                if (this.BCCERE > 0)
                {
                    resultado.Add(new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("BaseContigenciasComunesERE"), this.BCCERE));
                }

                if (this.ImporteCotizadoBaseMinimaCC > 0)
                {
                    var concepto = new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("ImporteCotizadoBaseMinima"), this.ImporteCotizadoBaseMinimaCC);
                    resultado.Add(concepto);
                }

                var concepto1 = new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("BaseIncapacidadTemporal"), this.BaseIncapacidadTemporal);
                resultado.Add(concepto1);

                if (resultado.Count == 0)
                {
                    var concepto = new AportacionContingenciasComunes("1. Contingencias comunes");
                    resultado.Add(concepto);
                }
                else
                    resultado[0].Titulo = "1. Contingencias comunes";

                return resultado;
            }
        }

        /// <summary>
        /// Contingencias comunes para mostrar en el pie
        /// </summary>
        public decimal? SumConceptosContigenciasComunesPie
        {
            get
            {
                if (this.AportacionesContingenciasComunes == null)
                    return null;

                // Rows with a null amount are skipped, so optional rows do not break the sum.
                decimal? result = this.AportacionesContingenciasComunes.Where(x => x.Importe != null).Sum(x => x.Importe.Value);

                // Zero or negative totals become null, so the footer shows an empty value instead
                // of 0.
                return result.HasValue && result.Value > 0 ? result.Value : (decimal?)null;
            }
        }

        /// <summary>
        /// Total de aportación contingencias profesionales y comunes
        /// </summary>
        public decimal TotalAportaciones
        {
            get
            {
                return this.ConceptosAportacionesEmpresa.Sum(x => x.Aportacion);
            }
        }

        /// <summary>
        /// Información sobre tramos de retenciones aplicadas a la nómina
        /// </summary>
        public ObservableCollection<Tramo> Tramos { get; set; }

        /// <summary>
        /// Información sobre las aportaciones de la empresa (ontingencias comunes)
        /// </summary>
        public ConceptoAportacionEmpresa ContingenciasComunes { get; set; }

        /// <summary>
        /// Información sobre las aportaciones de la empresa Finiquito (ontingencias comunes)
        /// </summary>
        public ConceptoAportacionEmpresa ContingenciasComunesFiniquito
        {
            get
            {
                return this.ReciboFiniquito == null ? null : !this.ReciboFiniquito.ReciboSeparado ? this.ReciboFiniquito.ContingenciasComunes : null;
            }
        }

        /// <summary>
        /// Información sobre las aportaciones de la empresa Total (ontingencias comunes)
        /// </summary>
        public ConceptoAportacionEmpresa ContingenciasComunesTotal
        {
            get
            {
                // Without a merged settlement, the normal common-contingencies object is returned
                // as is. Otherwise a new object adds the bases and contributions, and the rate is
                // taken from the normal slip when it has one.
                if (this.ContingenciasComunesFiniquito == null)
                    return this.ContingenciasComunes;


                var concepto = new ConceptoAportacionEmpresa();
                concepto.Base = this.ContingenciasComunes != null ? this.ContingenciasComunes.Base : 0;
                concepto.Base += this.ContingenciasComunesFiniquito != null ? this.ContingenciasComunesFiniquito.Base : 0;

                concepto.Porcentaje = this.ContingenciasComunes != null ? this.ContingenciasComunes.Porcentaje
                    : this.ContingenciasComunesFiniquito != null ? this.ContingenciasComunesFiniquito.Porcentaje : 0;

                concepto.Aportacion = this.ContingenciasComunes != null ? this.ContingenciasComunes.Aportacion : 0;
                concepto.Aportacion += this.ContingenciasComunesFiniquito != null ? this.ContingenciasComunesFiniquito.Aportacion : 0;

                return concepto;
            }
        }

        /// <summary>
        /// Importe total de la retención del IRPF
        /// </summary>
        public decimal ImporteIrpf { get; set; }

        /// <summary>
        /// The pay subject to IRPF that the calculation gave the receipt (the entity's BaseIrpf).
        /// </summary>
        public decimal BaseIrpf { get; set; }

        /// <summary>
        /// Total de la retención de IRPF del recibo paga extra
        /// </summary>
        public decimal? ImporteIrpfPagaExtra
        {
            get
            {
                return RecibosPagaExtra != null ? RecibosPagaExtra.Where(r => !r.ReciboSeparado).Sum(r => r.ImporteIrpf) : (decimal?)null;
            }
        }

        /// <summary>
        /// Total de la retención de IRPF del recibo de finiquito
        /// </summary>
        public decimal? ImporteIrpfFiniquito
        {
            get
            {
                return this.ReciboFiniquito == null
                    ? (decimal?)null :
                    this.ReciboFiniquito.ReciboSeparado
                        ? (decimal?)null
                        : this.ReciboFiniquito.ImporteIrpf;
            }
        }

        /// <summary>
        /// Total de la retención de IRPF
        /// </summary>
        public decimal? ImporteIrpfTotal
        {
            get
            {
                // The extra-pay and settlement parts count as 0 when they are null, because they
                // are separate or missing.
                return
                    this.ImporteIrpf +
                    (this.ImporteIrpfPagaExtra.HasValue ? this.ImporteIrpfPagaExtra.Value : 0) +
                    (this.ImporteIrpfFiniquito.HasValue ? this.ImporteIrpfFiniquito.Value : 0)
                ;
            }
        }

        /// <summary>
        /// Importe de las bonificaciones
        /// </summary>
        public decimal ImporteBonificaciones
        {
            get
            {
                // Bonuses are always reported as 0 here. The settable Bonificaciones property is
                // the one used by CosteEmpresa.
                return 0;
            }
        }

        /// <summary>
        /// Importe exento de IRPF del RD 349 de 2015
        /// </summary>
        public decimal? ImporteExcentoIrpfRD349 { get; set; }

        /// <summary>
        /// Recibos paraga extra en el caso de que los tenga
        /// </summary>
        public IList<NominaDto> RecibosPagaExtra { get; set; }

        /// <summary>
        /// Recibo del finiquito
        /// </summary>
        public NominaDto ReciboFiniquito { get; set; }

        /// <summary>
        /// Flag que indica si el recibo de nómina es separado y no debe de ser tenido en cuenta su total de devengos
        /// con la suma de todos los recibos de nomina en la tabla.
        /// </summary>
        public bool ReciboSeparado { get; set; }

        public override string ToString()
        {
            // This builds a month resource key with a leading zero, such as "Item03" for March.
            string month = "Item" + (this.FechaInicio.Month < 10 ? "0" : string.Empty) + this.FechaInicio.Month;

            string nombreMes = ResourceProviderFactory.TranslateLabel(month) + " " + this.FechaInicio.Year;

            return string.Format("{0} - {1}", this.CodigoTrabajador, nombreMes);
        }

        public string EtiquetaAntiguedadAlta
        {
            get
            {
                return this.Alta.HasValue ? ResourceProviderFactory.TranslateLabel("Alta") : ResourceProviderFactory.TranslateLabel("Antiguedad");
            }
        }

        public string EtiquetaAntiguedadAltaToUpper
        {
            get
            {
                return this.EtiquetaAntiguedadAlta.ToUpper();
            }
        }


        /// <summary>
        /// Se marca este flag conforme la nomina ha sido creada o recalcularda con cambios manuales.
        /// Servirá para  si en una nomina se han producido cambios manuales o no, después establece 
        /// que nomina se recalcule para cambiar las enunciaciones y otras características de la impresión.
        /// </summary>
        private bool conCambioManual;
        public bool ConCambioManual
        {
            get
            {
                return conCambioManual;
            }
            set
            {
                this.conCambioManual = value;
            }
        }

        /// <summary>
        /// Unificar conceptos duplicados en el recibo de nómina
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public List<ConceptoSalarialNominaDto> UnificarConceptosDuplicados(List<ConceptoSalarialNominaDto> result)
        {
            List<ConceptoSalarialNominaDto> resultado = new List<ConceptoSalarialNominaDto>();
            ConceptoSalarialNominaDto conceptoAcumulado = null;

            foreach (ConceptoSalarialNominaDto concepto in result)
            {

                // The skip only works because the input is sorted by code. The later copies of a
                // merged code come right after the first one, and they are skipped by comparing
                // against the last merged item. A code that appears only once does not update
                // conceptoAcumulado.
                if (conceptoAcumulado != null && conceptoAcumulado.Codigo == concepto.Codigo)
                    continue;

                // Every item with the same code is gathered from the whole list, not just the run
                // of neighbours. This means an unsorted input would repeat a merged code.
                var conceptosDuplicados = result.Where(c => c.Codigo.Equals(concepto.Codigo)).ToList();

                if (conceptosDuplicados != null && conceptosDuplicados.Count > 1)
                {
                    conceptoAcumulado = this.CrearConceptoDuplicado(conceptosDuplicados);

                    // Items affected by the IRPF-base breakdown text follow the
                    // NoImprimirDesgloseConceptosSalariales flag. All other items always print
                    // their breakdown.
                    if (conceptoAcumulado.ConceptoAfectadoImprimirDesglose)
                        conceptoAcumulado.ImprimirDesglose = !this.NoImprimirDesgloseConceptosSalariales;
                    else
                        conceptoAcumulado.ImprimirDesglose = true;

                    resultado.Add(conceptoAcumulado);
                }
                else
                {
                    // This is the same print rule as for merged items. Note that here it writes
                    // directly to the caller's item instead of to a copy.
                    if (concepto.ConceptoAfectadoImprimirDesglose)
                        concepto.ImprimirDesglose = !this.NoImprimirDesgloseConceptosSalariales;
                    else
                        concepto.ImprimirDesglose = true;

                    resultado.Add(concepto);
                }
            }

            return resultado;

        }

        /// <summary>
        /// Unificar conceptos duplicados en el recibo de nómina
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private List<ConceptoAportacionEmpresaDto> UnificarConceptosAportacionEmpresaDuplicados(List<ConceptoAportacionEmpresaDto> result)
        {
            List<ConceptoAportacionEmpresaDto> resultado = new List<ConceptoAportacionEmpresaDto>();

            ConceptoAportacionEmpresaDto conceptoAcumulado = null;

            foreach (ConceptoAportacionEmpresaDto concepto in result)
            {
                // This relies on the caller passing the list sorted by CodigoEntero, so that
                // duplicates sit next to each other.
                if (conceptoAcumulado != null && conceptoAcumulado.Codigo == concepto.Codigo)
                    continue;

                var conceptosDuplicados = result.Where(c => c.Codigo.Equals(concepto.Codigo)).ToList();

                if (conceptosDuplicados != null && conceptosDuplicados.Count > 1)
                {
                    conceptoAcumulado = this.CrearConceptoAportacionEmpresaDuplicado(conceptosDuplicados);

                    resultado.Add(conceptoAcumulado);
                }
                else
                    resultado.Add(concepto);
            }

            return resultado;
        }

        /// <summary>
        /// Crear el concepto con duplicados
        /// </summary>
        /// <param name="conceptosDuplicados"></param>
        /// <returns></returns>
        private ConceptoSalarialNominaDto CrearConceptoDuplicado(IList<ConceptoSalarialNominaDto> conceptosDuplicados)
        {
            ConceptoSalarialNominaDto concepto = new ConceptoSalarialNominaDto();

            foreach (var conceptoDuplicado in conceptosDuplicados)
            {
                // Text, code and calculation key are overwritten on each pass, so the merged item
                // takes these values from the last duplicate in the list.
                concepto.ImprimirDesglose = conceptoDuplicado.ImprimirDesglose;
                concepto.Descripcion = conceptoDuplicado.Descripcion;
                concepto.Codigo = conceptoDuplicado.Codigo;
                // Cantidad stays at 1 while every merged non-percentage item has quantity 1 and
                // the running total is at most 1, so unit items do not add up. Any other quantity
                // is summed. For example, quantities 1 and 1 give 1, while 2 and 3 give 5.
                concepto.Cantidad = !conceptoDuplicado.IsPorcentaje && (conceptoDuplicado.Cantidad == 1 && concepto.Cantidad <= 1) ? conceptoDuplicado.Cantidad : concepto.Cantidad + conceptoDuplicado.Cantidad;
                concepto.Devengo += conceptoDuplicado.Devengo;

                if (conceptoDuplicado.IsPorcentaje)
                {
                    // Percentage items add their amounts together, because dividing an accrual by
                    // a percentage quantity would give no meaningful unit price.
                    concepto.Importe += conceptoDuplicado.Importe;
                }
                else if (concepto.Cantidad > 0)
                {
                    // For non-percentage items the unit amount is rebuilt from the accumulated
                    // accrual, so it always matches Devengo divided by Cantidad. For example, an
                    // accrual of 300 with quantity 1 gives 300. If Cantidad is zero the previous
                    // Importe is kept, which avoids a division by zero.
                    concepto.Importe = concepto.Devengo / concepto.Cantidad;
                }

                concepto.Deduccion += conceptoDuplicado.Deduccion;
                concepto.ClaveCalculo = conceptoDuplicado.ClaveCalculo;

                // These calls pass the formatted values as property names, not the names of the
                // properties themselves.
                NotifyOfPropertyChange(concepto.CantidadFormatted);
                NotifyOfPropertyChange(concepto.ImporteFormatted);
                NotifyOfPropertyChange(concepto.DevengoFormatted);
                NotifyOfPropertyChange(concepto.DeduccionFormatted);

            }

            // This only renames the merged item for arrears payrolls. It applies when the code is
            // "31" and the description is exactly "Atrasos", and the text comes from
            // DescripcionConceptoAtrasosConvenio.
            if (TipoNomina.Safe() == "Atraso" && concepto != null && concepto.Codigo == "31" && concepto.Descripcion == "Atrasos" )            
            {
                concepto.Descripcion = DescripcionConceptoAtrasosConvenio;   
            }

            return concepto;

        }

        /// <summary>
        /// Crear el concepto con duplicados
        /// </summary>
        /// <param name="conceptosDuplicados"></param>
        /// <returns></returns>
        private ConceptoAportacionEmpresaDto CrearConceptoAportacionEmpresaDuplicado(IList<ConceptoAportacionEmpresaDto> conceptosDuplicados)
        {
            ConceptoAportacionEmpresaDto concepto = new ConceptoAportacionEmpresaDto();

            foreach (var conceptoDuplicado in conceptosDuplicados)
            {
                concepto.Descripcion = conceptoDuplicado.Descripcion;
                concepto.Codigo = conceptoDuplicado.Codigo;
                concepto.Base += conceptoDuplicado.Base;
                // The rate is taken from the last duplicate, while base and contribution are
                // summed.
                concepto.Porcentaje = conceptoDuplicado.Porcentaje;
                concepto.Aportacion += conceptoDuplicado.Aportacion;

                NotifyOfPropertyChange(concepto.TipoFormatted);
            }

            return concepto;
        }


        private string AnyadirPunto(string codigo)
        {
            return string.IsNullOrEmpty(codigo) ? string.Empty : ".";
        }

        private string AnyadirGuion(string codigo)
        {
            return string.IsNullOrEmpty(codigo) ? string.Empty : "-";
        }

        /// <summary>
        /// Indica si se deben de refundir todas las nomina de las pagas extras y sus conceptos, al recibo de nomina de la nomiina normal.
        /// Para generar el resumen de nominas del trabajador.
        /// </summary>
        public bool RefundirNominas { get; set; }

        public string TipoNomina { get; set; }


        /// <summary>
        /// Total de la sección del resumen de retenciones
        /// </summary>
        public decimal RetencionesIRPF
        {
            get
            {
                decimal resultado =
                    this.ConceptosSalarialesUnificados != null ?
                    this.ConceptosSalarialesUnificados.
                                               Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaVeranoTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaNavidadTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaBeneficiosActualTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaBeneficiosAnteriorTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaEspecial1Trabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaEspecial2Trabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFPagaEspecial3Trabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFFiniquito).ToString()).Select(x => x.Deduccion).Sum() : 0;
                // Only the withholding total is rounded. The worker social-security total is not.
                return resultado.Redondear();
            } 
        }

        /// <summary>
        /// Total de la sección del resumen de retenciones
        /// </summary>
        public decimal SeguridadSocialTrabajador
        {
            get
            {
                decimal resultado =
                    this.ConceptosSalarialesUnificados != null ?
                    this.ConceptosSalarialesUnificados.
                                               Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionDesempleoTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador).ToString() ||
                                                          x.Codigo == ((int)ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador).ToString()
                                                          ).Select(x => x.Deduccion).Sum() : 0;

                return resultado;
            }
        }

        /// <summary>
        /// Total de la sección del resumen de retenciones de la empresa
        /// </summary>
        public decimal SeguridadSocialEmpresa
        {
            get
            {
                decimal? total = this.ContingenciasComunesTotal != null ? this.ContingenciasComunesTotal.Aportacion : 0;

                decimal? aportaciones = this.AportacionesEmpresa != null ? this.AportacionesEmpresa.Sum(x => x.Aportacion) : 0;

                decimal? horasExtras = this.ConceptosHorasExtra != null ? this.ConceptosHorasExtra.Sum(x => x.Aportacion) : 0;

                // Employer social security adds the common-contingencies total, the professional
                // rows and the overtime rows. Placeholder rows have no contribution and add 0.
                return aportaciones.Safe() + horasExtras.Safe() + total.Safe();
            }
        }

        /// <summary>
        /// Total de las bonificaciones y reducciones de cuota y la cotizacion adicional por horas extraordinarias
        /// </summary>
        public decimal Bonificaciones { get; set; }

        /// <summary>
        /// Total de la sección del resumen de reintegros
        /// </summary>
        public decimal PrestacionINSS
        {
            get
            {
                return 
                    this.ConceptosSalarialesUnificados != null  ? 
                    this.ConceptosSalarialesUnificados.Where(y => y.Codigo == ((int)ConceptosNominaEnum.IndemnizacionAccidenteINSS).ToString() || 
                                                                  y.Codigo == ((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS).ToString()).Select(x => x.Importe).Sum() : 0;
            }
        }

        /// <summary>
        /// Total de la sección del resumen de aportación de la empresa
        /// </summary>
        public decimal CosteEmpresa
        {
            get
            {
                // For example, accruals of 1,500 plus employer social security of 450, minus
                // bonuses of 0 and INSS benefits of 100, give 1,850.
                return this.TotalDevengosAll.Safe() + this.SeguridadSocialEmpresa - Bonificaciones - PrestacionINSS;
            }
        }

        /// <summary>
        /// Indica si la nomina debe de ser mostrada en la carta de finiquito
        /// </summary>
        public bool IncluirNominaEnCartaFiniquito { get; set; }


        /// <summary>
        /// Indica si el recibo de nomina esta siendo usado por ReciboNominaDosReport
        /// </summary>
        public string SeccionReciboNominaTres { get; set; }

        /// <summary>
        /// Indica si el recibo es oficial para usar la impresion con ReciboNominaDosReport
        /// </summary>
        public bool EsReciboNominaOficialTres { get; set; }

        /// <summary>
        /// Comprueba si el concepto que se le pasa como parametro tiene una clave de cálculo
        /// cuyo desglose se muestra como importe por cantidad.
        /// </summary>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public bool IncluirCantidaPorImporte(ConceptoSalarialNominaDto concepto)
        {
            bool result = false;

            if (concepto != null &&
                concepto.ClaveCalculo.HasValue &&
                (concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.ComplementoSalarialBase1 ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.ComplementoPorMejoraDeSalarioBase ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.ComplementoPorMejoraDeSalarioConvenioEspecifico ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.ComplementoPorMejoraDeSalarioConvenioIntegrador ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.PagoSubrrogado ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.Pensium ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.PermisosRetribuidosLegales ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.ComplementoPorProduccionPorAntiguedadPromedioMedia ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobreIndemnizacionesPorDespido ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobreDesplazamientos ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobrePlusDesarraigo ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobrePlusTransporte ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobreReduccionPerjudiciales ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobrePrestacionesPorMaternidad ||
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobreReduccionPerjudiciales))
                result = true;

            return result;
        }

        /// <summary>
        /// Comprueba si el concepto que se le pasa como parametro es porcentaje
        /// </summary>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public bool EsClavePorcentaje(ConceptoSalarialNominaDto concepto)
        {
            bool result = false;

            if (concepto != null &&
                concepto.ClaveCalculo.HasValue &&
                concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.RetLabSobreDesplazamientos)
                result = true;

            return result;
        }

        /// Consultas para el diseño del informe de Reporte Nomina DOS

        /// <summary>
        /// Salario base 
        /// </summary>
        public ConceptoSalarialNominaDto SalarioBase
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var result = this.ConceptosSalarialesUnificados.Where(x => x.Codigo == ((int)ConceptosNominaEnum.SalarioBase).ToString()).FirstOrDefault();

                // Setting IsPorcentaje here changes the item held in the unified list. The base
                // salary is null when code 2 is missing, and the helper methods accept null.
                if (this.EsClavePorcentaje(result))
                {
                    result.IsPorcentaje = true;
                    result.CantidaImporteFormatted = result.CantidadFormatted;
                }
                else if (this.IncluirCantidaPorImporte(result) && result.ImprimirDesglose)
                    result.CantidaImporteFormatted = string.Format("{0}*{1}", result.ImporteFormatted, result.CantidadFormatted);

                return result;
            }
        }

        /// <summary>
        /// Conceptos de salario en especie
        /// </summary>
        public IList<string> CodigosConceptosEnEspecie { get; set; }

        /// <summary>
        /// Complementos salariales
        /// </summary>
        public IList<ConceptoSalarialNominaDto> ComplementosSalariales
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                // Complements include salary items with a positive accrual, plus code 58 whatever
                // its accrual or type. Code 2, the base salary, and in-kind codes are excluded.
                // CodigosConceptosEnEspecie must not be null here.
                var devengos = this.ConceptosSalarialesUnificados.Where(x =>(x.Devengo > 0 && x.EsPercepcionSalarial || x.Codigo.Equals(((int)ConceptosNominaEnum.VacacionesDisfrutadas).ToString())) && 
                                                                             x.Codigo != ((int)ConceptosNominaEnum.SalarioBase).ToString() && 
                                                                             !CodigosConceptosEnEspecie.Contains(x.Codigo.ToString())).ToList();

                IList<ConceptoSalarialNominaDto> resultado = new List<ConceptoSalarialNominaDto>();

                foreach (var devengo in devengos)
                {
                    // The slip layout has 11 complement rows. The 11th row absorbs every further
                    // item: descriptions are joined with commas, accruals are summed, and the
                    // quantity-by-amount text is cleared because it no longer describes a single
                    // item.
                    if (resultado.Count == 11)
                    {
                        resultado[10].Descripcion = string.Concat(resultado[10].Descripcion, ", ", devengo.Descripcion);
                        resultado[10].Devengo += devengo.Devengo;
                        resultado[10].CantidaImporteFormatted = string.Empty;
                    }
                    else
                    {
                        // Each row is a copy made through CrearConceptoDuplicado, so the later
                        // edits to the overflow row do not change the items in
                        // ConceptosSalarialesUnificados.
                        resultado.Add(this.CrearConceptoDuplicado(new List<ConceptoSalarialNominaDto>() { devengo }));

                        if (this.EsClavePorcentaje(resultado.LastOrDefault()))
                        {
                            resultado.LastOrDefault().IsPorcentaje = true;
                            resultado.LastOrDefault().CantidaImporteFormatted = devengo.CantidadFormatted;
                        }
                        else if (this.IncluirCantidaPorImporte(resultado.LastOrDefault()) && devengo.ImprimirDesglose)
                            resultado.LastOrDefault().CantidaImporteFormatted = string.Format("{0}*{1}", devengo.ImporteFormatted, devengo.CantidadFormatted);
                        else if ((devengo.IsDiasGarantias || devengo.IsDiasIndemnizacionVacacionesDisfrutadas) 
                            && devengo.ImprimirDesglose)
                        {
                            resultado.LastOrDefault().CantidaImporteFormatted = string.Format("{0}", devengo.CantidadFormatted);
                        }
                    }
                }

                // The list is padded with empty items, so the report always gets exactly 11 rows.
                while (resultado.Count < 11)
                    resultado.Add(new ConceptoSalarialNominaDto());

                // The overflow description is capped at 80 characters plus "...", so it fits the
                // printed row.
                if (!string.IsNullOrEmpty(resultado[10].Descripcion) && resultado[10].Descripcion.Length > 80)
                    resultado[10].Descripcion = resultado[10].Descripcion.SubstringSafe(0, 80) + "...";

                return resultado;
            }
        }

        /// <summary>
        /// Horas extra
        /// </summary>
        public ConceptoSalarialNominaDto HorasExtras
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var horasExtras = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsHoraExtra).ToList();

                var horasExtrasUnificado = this.AgruparConceptosDevengoYDeduccion(horasExtras);

                // The amount-by-quantity text is shown only for a single overtime item with the
                // average-seniority key. The text is taken from the grouped item.
                if (horasExtras != null && horasExtras.Count == 1 && horasExtrasUnificado != null && horasExtras.FirstOrDefault().ClaveCalculo.HasValue &&
                    horasExtras.FirstOrDefault().ClaveCalculo.Value == ClaveCalculoConceptoSalarial.ComplementoPorProduccionPorAntiguedadPromedioMedia &&
                     horasExtrasUnificado.ImprimirDesglose)
                {
                    horasExtrasUnificado.CantidaImporteFormatted = string.Format("{0}*{1}", horasExtrasUnificado.ImporteFormatted, horasExtrasUnificado.CantidadFormatted);
                }

                return horasExtrasUnificado;
            }
        }

        /// <summary>
        /// Horas comlementarias
        /// </summary>
        public ConceptoSalarialNominaDto HorasComplementarias
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var horasComplementarias = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsHoraComplementaria).ToList();

                var horasComplementariasUnificado = this.AgruparConceptosDevengoYDeduccion(horasComplementarias);

                if (horasComplementarias != null && horasComplementarias.Count == 1 && horasComplementariasUnificado != null)
                {
                    if (this.EsClavePorcentaje(horasComplementarias.LastOrDefault()))
                    {
                        horasComplementariasUnificado.IsPorcentaje = true;
                        horasComplementariasUnificado.CantidaImporteFormatted = horasComplementarias.LastOrDefault().CantidadFormatted;
                    }
                    else if (this.IncluirCantidaPorImporte(horasComplementarias.FirstOrDefault()) && horasComplementarias.LastOrDefault().ImprimirDesglose)
                        horasComplementariasUnificado.CantidaImporteFormatted = string.Format("{0}*{1}", horasComplementarias.LastOrDefault().ImporteFormatted, horasComplementarias.LastOrDefault().CantidadFormatted);
                }

                return horasComplementariasUnificado;
            }
        }

        /// <summary>
        /// Gratificacion extraordinaria
        /// </summary>
        public ConceptoSalarialNominaDto GratificacionExatraordinaria
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var gratificacionExtraordinaria = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsGratificacionExtraordinaria).ToList();

                var gratificacionExatraordinariaUnificado = this.AgruparConceptosDevengoYDeduccion(gratificacionExtraordinaria);

                return gratificacionExatraordinariaUnificado;
            }
        }

        /// <summary>
        /// Salario en especie
        /// </summary>
        public ConceptoSalarialNominaDto SalarioEnEspecie
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                // This reads the list before unification, so duplicate in-kind items are grouped
                // here without being merged first.
                var salarioEspecie = this.ConceptosSalariales.Where(x => this.CodigosConceptosEnEspecie.Contains(x.Codigo)).ToList();

                var salarioEspecieUnificado = this.AgruparConceptosDevengoYDeduccion(salarioEspecie);

                return salarioEspecieUnificado;
            }
        }

        /// <summary>
        /// Indemnizacion o suplido
        /// </summary>
        public ConceptoSalarialNominaDto IndemnizacionOSuplidos
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var indemnizacion = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsIndemnizacionOSuplido && !this.CodigosConceptosEnEspecie.Contains(x.Codigo.ToString())).ToList();

                var indemnizacionOSuplidosUnificado = this.AgruparConceptosDevengoYDeduccion(indemnizacion);

                return indemnizacionOSuplidosUnificado;
            }
        }

        /// <summary>
        /// Prestaciones e indemnización de la Seguridad Social
        /// </summary>
        public ConceptoSalarialNominaDto PrestacionesEIndemnizacionesSeguridadSocial
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var prestacionIndemnizacionSeg = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsPrestacionEIndemnizacionDeLaSeguridadSocial && !this.CodigosConceptosEnEspecie.Contains(x.Codigo.ToString())).ToList();

                var prestacionesEIndemnizacionesSeguridadSocialUnificado = this.AgruparConceptosDevengoYDeduccion(prestacionIndemnizacionSeg);

                return prestacionesEIndemnizacionesSeguridadSocialUnificado;
            }
        }

        /// <summary>
        /// Indemnizacion por traslados, suspensiones o despidos
        /// </summary>
        public ConceptoSalarialNominaDto IndemnizacionPorTrasladosSuspensionesODespidos
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var indemnizacionPorTrasladosSuspensionesODespidos = this.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0 && x.EsIndemnizacionPorTrasladoSuspensionODespido && !this.CodigosConceptosEnEspecie.Contains(x.Codigo.ToString())).ToList();

                var indemnizacionPorTrasladosSuspensionesODespidosUnificados = this.AgruparConceptosDevengoYDeduccion(indemnizacionPorTrasladosSuspensionesODespidos);

                return indemnizacionPorTrasladosSuspensionesODespidosUnificados;
            }
        }

        /// <summary>
        /// Percepción no salarial a incluir en resumen de recibo nomina
        /// </summary>
        public IList<ConceptoSalarialNominaDto> OtrasPercepcionesSalariales
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var otrasPercepcionesSalariales = this.ConceptosSalarialesUnificados.Where(x =>  (x.Devengo != 0 || x.Deduccion != 0) && x.EsOtraPercepcionNoSalarial && !CodigosConceptosEnEspecie.Contains(x.Codigo.ToString())).ToList();

                IList<ConceptoSalarialNominaDto> resultado = new List<ConceptoSalarialNominaDto>();

                foreach (var devengo in otrasPercepcionesSalariales)
                {
                    // Other non-salary items have 3 rows. The third row absorbs any extra items: a
                    // deduction is added as a negative accrual, so it reduces the shown total.
                    if (resultado.Count == 3)
                    {
                        if (devengo.Deduccion > 0)
                        {
                            resultado[2].Devengo += (devengo.Deduccion * -1);
                        }
                        else
                        {
                            resultado[2].Devengo += devengo.Devengo;
                        }

                        resultado[2].Descripcion = string.Concat(resultado[2].Descripcion, ", ", devengo.Descripcion);
                        resultado.LastOrDefault().CantidaImporteFormatted = string.Empty;
                    }
                    else
                    {
                        resultado.Add(this.CrearConceptoDuplicado(new List<ConceptoSalarialNominaDto>() { devengo }));

                        if (devengo.Deduccion > 0)
                        {
                            // A deduction is shown as a negative accrual. For example, a deduction
                            // of 25 appears as -25.
                            resultado.LastOrDefault().Devengo = (devengo.Deduccion * -1);
                        }

                        if (this.EsClavePorcentaje(resultado.LastOrDefault()))
                        {
                            resultado.LastOrDefault().IsPorcentaje = true;
                            resultado.LastOrDefault().CantidaImporteFormatted = resultado.LastOrDefault().CantidadFormatted;
                        }
                        else if (this.IncluirCantidaPorImporte(resultado.LastOrDefault()) && resultado.LastOrDefault().ImprimirDesglose)
                            resultado.LastOrDefault().CantidaImporteFormatted = string.Format("{0}*{1}", resultado.LastOrDefault().ImporteFormatted, resultado.LastOrDefault().CantidadFormatted);
                    }
                }

                // The list is padded to exactly 3 rows for the layout.
                while (resultado.Count < 3)
                    resultado.Add(new ConceptoSalarialNominaDto());

                if (!string.IsNullOrEmpty(resultado[2].Descripcion) && resultado[2].Descripcion.Length > 80)
                    resultado[2].Descripcion = resultado[2].Descripcion.SubstringSafe(0, 80) + "...";

                return resultado;
            }
        }

        /// <summary>
        /// Aportación contingencias comunes
        /// </summary>
        public ConceptoSalarialNominaDto AportacionContingenciasComunes
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var contingenciaComu = this.ConceptosSalarialesUnificados.Where(x => x.EsContingenciaComun).ToList();
                var contingenciaComunDesglose = this.ConceptosSalariales.Where(x => x.EsContingenciaComun).ToList();

                var contingenciaComuUnificado = this.AgruparConceptosDevengoYDeduccion(contingenciaComu);
                // ImprimirDesglose is set before the null check. AgruparConceptosDevengoYDeduccion
                // always returns a new item, so the check never fails and an empty group gives an
                // item with zero values.
                contingenciaComuUnificado.ImprimirDesglose = true;

                if (contingenciaComuUnificado != null)
                    return contingenciaComuUnificado;
                else
                    return new ConceptoSalarialNominaDto();
            }
        }

        /// <summary>
        /// Desempleo
        /// </summary>
        public ConceptoSalarialNominaDto Desempleo
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var desempleo = this.ConceptosSalarialesUnificados.Where(x => x.EsDesempleo).ToList();

                var desempleoUnificado = this.AgruparConceptosDevengoYDeduccion(desempleo);
                desempleoUnificado.ImprimirDesglose = true;

                if (desempleoUnificado != null)
                    return desempleoUnificado;
                else
                    return new ConceptoSalarialNominaDto();
            }
        }

        /// <summary>
        /// Formacion profesional
        /// </summary>
        public ConceptoSalarialNominaDto FormacionProfesional
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var formacionProfesional = this.ConceptosSalarialesUnificados.Where(x => x.EsFormacionProfesional).ToList();

                var formacionProfesionalUnificado = this.AgruparConceptosDevengoYDeduccion(formacionProfesional);
                formacionProfesionalUnificado.ImprimirDesglose = true;

                if (formacionProfesionalUnificado != null)
                    return formacionProfesionalUnificado;
                else
                    return new ConceptoSalarialNominaDto();
            }
        }

        /// <summary>
        /// Fuerza mayor o estructural
        /// </summary>
        public ConceptoSalarialNominaDto FuerzaMayorOEstructural
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var fuerzaMayor = this.ConceptosSalarialesUnificados.Where(x => x.EsFuerzaMayorOEstructural).ToList();

                var fuerzaMayorUnificado = this.AgruparConceptosDevengoYDeduccion(fuerzaMayor);
                fuerzaMayorUnificado.ImprimirDesglose = true;

                if (fuerzaMayorUnificado != null)
                    return fuerzaMayorUnificado;
                else
                    return new ConceptoSalarialNominaDto();
            }
        }

        /// <summary>
        /// No estructural
        /// </summary>
        public ConceptoSalarialNominaDto NoEstructural
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var defectoActividad = this.ConceptosSalarialesUnificados.Where(x => x.EsNoEstructural).ToList();

                var defectoActividadUnificado = this.AgruparConceptosDevengoYDeduccion(defectoActividad);
                defectoActividadUnificado.ImprimirDesglose = true;

                if (defectoActividadUnificado != null)
                    return defectoActividadUnificado;
                else
                    return new ConceptoSalarialNominaDto();
            }
        }

        /// <summary>
        /// Total sección de aportaciones
        /// </summary>
        public string totalAportacionesReciboNominaTres
        {
            get
            {
                // Each section getter is evaluated again here and on every read. Non-positive
                // totals show as empty.
                if (!this.EsReciboNominaOficialTres || this.AportacionContingenciasComunes == null || this.Desempleo == null || this.FormacionProfesional == null || this.FuerzaMayorOEstructural == null || this.NoEstructural == null)
                    return null;

                decimal total = this.AportacionContingenciasComunes.Deduccion + this.Desempleo.Deduccion + this.FormacionProfesional.Deduccion + this.FuerzaMayorOEstructural.Deduccion + this.NoEstructural.Deduccion;

                if (total <= 0)
                {
                    return string.Empty;
                }
                else
                    return total.ToString("n2");
            }
        }

        /// <summary>
        /// Retención del IRPF - Recibo de nómina 3
        /// </summary>
        public ConceptoSalarialNominaDto IRPFReciboNominaTres
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var irpf = this.ConceptosSalarialesUnificados.Where(x => x.EsIrpf).ToList();

                var irpfUnificado = new ConceptoSalarialNominaDto();

                irpfUnificado.ImprimirDesglose = true;
                irpfUnificado.IsPorcentaje = true;

                // Deductions are summed, but the rate is taken from the last IRPF item, so with
                // several IRPF items only the last rate is shown.
                foreach (var concepto in irpf)
                {
                    irpfUnificado.Deduccion += concepto.Deduccion;
                    irpfUnificado.Cantidad = concepto.Cantidad;
                }

                if (irpfUnificado != null)
                {
                   return irpfUnificado;
                }
                else
                    return new ConceptoSalarialNominaDto();


            }
        }


        /// <summary>
        /// Anticipos - Recibo de nómina 3
        /// </summary>
        public ConceptoSalarialNominaDto Anticipos
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var anticipos = this.ConceptosSalarialesUnificados.Where(x => x.EsAnticipo).ToList();

                var anticiposUnificado = this.AgruparConceptosDevengoYDeduccion(anticipos);
                anticiposUnificado.ImprimirDesglose = true;

                return anticiposUnificado;
            }
        }

        /// <summary>
        /// Valor de productos recibidos en especie o servicios de vivienda - Recibo de nómina 3
        /// </summary>
        public ConceptoSalarialNominaDto ValorProductosRecibidosEnEspecie
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var valorProductos = this.ConceptosSalarialesUnificados.Where(x => x.EsValorProductoRecibidoEnEspecie).ToList();

                var valorProductosUnificado = this.AgruparConceptosDevengoYDeduccion(valorProductos);
                valorProductosUnificado.ImprimirDesglose = true;

                return valorProductosUnificado;
            }
        }

        /// <summary>
        /// Otras deducciones - Recibo de nómina 3
        /// </summary>
        public ConceptoSalarialNominaDto OtrasDeducciones
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var otrasDeducciones = this.ConceptosSalarialesUnificados.Where(x => x.EsOtrasDeducciones).ToList();

                var otrasDeduccionesUnificado = this.AgruparConceptosDevengoYDeduccion(otrasDeducciones);
                otrasDeduccionesUnificado.ImprimirDesglose = true;

                return otrasDeduccionesUnificado;
            }
        }

        /// <summary>
        /// Total devengado - Recibo de nómina 3
        /// </summary>
        public decimal TotalDevengadoReciboOficialTres
        {
            get
            {
                // The sections return null when the slip is not official format three, so in that
                // case every term counts as 0.
                return
                    (

                    this.SalarioBase != null ? this.SalarioBase.Devengo : 0) +
                    (this.ComplementosSalariales != null ? this.ComplementosSalariales.ToList().Sum(x => x.Devengo) : 0) +
                    (this.HorasExtras != null ? this.HorasExtras.Devengo : 0) +
                    (this.HorasComplementarias != null ? this.HorasComplementarias.Devengo : 0) +
                    (this.GratificacionExatraordinaria != null ? this.GratificacionExatraordinaria.Devengo : 0) +
                    (this.IndemnizacionOSuplidos != null ? this.IndemnizacionOSuplidos.Devengo : 0) +
                    (this.SalarioEnEspecie != null ? this.SalarioEnEspecie.Devengo : 0) +
                    (this.PrestacionesEIndemnizacionesSeguridadSocial != null ? this.PrestacionesEIndemnizacionesSeguridadSocial.Devengo : 0) +
                    (this.IndemnizacionPorTrasladosSuspensionesODespidos != null ? this.IndemnizacionPorTrasladosSuspensionesODespidos.Devengo : 0) +
                    (this.OtrasPercepcionesSalariales != null ? this.OtrasPercepcionesSalariales.ToList().Sum(x => x.Devengo) : 0);
            }
        }

        /// <summary>
        /// Total deducir - Recibo de nómina 3
        /// </summary>
        public decimal TotalDeducirReciboOficialTres
        {
            get
            {
                // NoEstructural is included both in totalAportacionesReciboNominaTres and in this
                // total.
                return
                    (
                    this.AportacionContingenciasComunes != null ? this.AportacionContingenciasComunes.Deduccion : 0) +
                    (this.Desempleo != null ? this.Desempleo.Deduccion : 0) +
                    (this.FormacionProfesional != null ? this.FormacionProfesional.Deduccion : 0) +
                    (this.FuerzaMayorOEstructural != null ? this.FuerzaMayorOEstructural.Deduccion : 0) +
                    (this.NoEstructural != null ? this.NoEstructural.Deduccion : 0) +
                    (this.IRPFReciboNominaTres != null ? this.IRPFReciboNominaTres.Deduccion : 0) +
                    (this.Anticipos != null ? this.Anticipos.Deduccion : 0) +
                    (this.ValorProductosRecibidosEnEspecie != null ? this.ValorProductosRecibidosEnEspecie.Deduccion : 0) +
                    (this.OtrasDeducciones != null ? this.OtrasDeducciones.Deduccion : 0);
            }
        }

        /// <summary>
        /// Agrupar concepto en uno
        /// </summary>
        /// <param name="percepcionesSalariales"></param>
        /// <returns></returns>
        private ConceptoSalarialNominaDto AgruparConceptosDevengoYDeduccion(IList<ConceptoSalarialNominaDto> percepcionesSalariales)
        {
            ConceptoSalarialNominaDto concepto = new ConceptoSalarialNominaDto();
            // Code "0" marks a grouped item that does not belong to a single concept.
            concepto.Codigo = "0";

            foreach (var percepcion in percepcionesSalariales)
            {
                concepto.Devengo += percepcion.Devengo;
                concepto.Deduccion += percepcion.Deduccion;
                concepto.Importe += percepcion.Importe;
                // Amounts are summed, but the quantity is taken from the last item in the list.
                concepto.Cantidad = percepcion.Cantidad;

                // The position is found with IndexOf on the same list, so the first item sets the
                // description and the rest are appended after a comma.
                if (percepcionesSalariales.IndexOf(percepcion) != 0)
                    concepto.Descripcion = concepto.Descripcion + ", " + percepcion.Descripcion;
                else
                    concepto.Descripcion = percepcion.Descripcion;


                // This check reads the new item's ClaveCalculo, which is never copied from the
                // sources.
                if (percepcionesSalariales.Count == 1 && concepto != null &&
                    concepto.ClaveCalculo.HasValue && concepto.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.ComplementoSalarialBase1 &&
                    concepto.ImprimirDesglose)
                    concepto.CantidaImporteFormatted = string.Format("{0}*{1}", concepto.ImporteFormatted, concepto.CantidadFormatted);
            }

            // Grouped descriptions are capped at 50 characters plus "..." to fit a single slip
            // row.
            if (!string.IsNullOrEmpty(concepto.Descripcion) && concepto.Descripcion.Length > 50)
                concepto.Descripcion = concepto.Descripcion.SubstringSafe(0, 50) + "...";

            return concepto;
        }

        #region CALCULO BASES DE COTIZACION, SOCIAL, EMPRESA
        /// <summary>
        /// 1. Contigencias comunes
        /// </summary>
        public AportacionContingenciasComunes ImporteRemuneracionMensual
        {
            get
            {
                return new AportacionContingenciasComunes("Importe remuneración mensual", this.ImporteMensualCC);
            }
        }

        /// <summary>
        /// 1. Importe prorrata pagas extras más pagas distribuidas
        /// </summary>
        public AportacionContingenciasComunes ImporteProrrataPagasExtrasMasDistribuidas
        {
            get
            {
                return new AportacionContingenciasComunes("Importe prorrata pagas extras", this.ImporteProrrata + this.ImportePagasDistribuidas);
            }
        }

        /// <summary>
        /// 1. Base incapacidad temporal
        /// </summary>
        public AportacionContingenciasComunes AportacionBaseIncapacidadTemporal
        {
            get
            {
                return new AportacionContingenciasComunes(ResourceProviderFactory.TranslateLabel("BaseIncapacidadTemporalEre"), this.BaseIncapacidadTemporal + this.BCCERE);
            }
        }

        /// <summary>
        /// Total contingencias comunes
        /// </summary>
        public decimal TotalContingenciasComunes
        {
            get
            {
                // This total leaves out ImportePagasDistribuidas and BCCERE, which other rows of
                // this section include.
                return this.ImporteMensualCC + this.ImporteProrrata + this.BaseIncapacidadTemporal;
            }
        }

        /// <summary>
        /// 2. AT y EP
        /// </summary>
        public AportacionContingenciasProfesionales AportacionATyEP
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                AportacionContingenciasProfesionales aportacion = null;

                var resultado = this.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString()).FirstOrDefault();
                if (resultado != null)
                {
                    decimal baseFiniquito = 0;
                    decimal aportacionFiniquito = 0;
                    if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado) 
                    {
                        var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas).ToString());
                        if (concepto != null)
                        {
                            baseFiniquito = concepto.Base;
                            aportacionFiniquito = concepto.Aportacion; 
                        }  
                    }
                    aportacion = new AportacionContingenciasProfesionales(resultado.Descripcion, resultado.Base + baseFiniquito, resultado.Porcentaje, resultado.Aportacion + aportacionFiniquito);
                }
                else
                    aportacion = new AportacionContingenciasProfesionales(string.Empty, 0, 0, 0);

                AportacionContingenciasProfesionales aportacionHoraExtra = null;
                // Code 603 takes the settlement amounts of code 611. Only the base
                // of the 602 row is carried into the result, while the contributions of both rows
                // are added.
                var resultadoHoraExtra = this.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString());
                if (resultadoHoraExtra != null)
                {
                    decimal baseFiniquito = 0;
                    decimal aportacionFiniquito = 0;
                    if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                    {
                        var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas).ToString());
                        if (concepto != null)
                        {
                            baseFiniquito = concepto.Base;
                            aportacionFiniquito = concepto.Aportacion;
                        }
                    }
                    aportacionHoraExtra = new AportacionContingenciasProfesionales(resultadoHoraExtra.Descripcion, resultadoHoraExtra.Base + baseFiniquito, resultadoHoraExtra.Porcentaje, resultadoHoraExtra.Aportacion + aportacionFiniquito);
                }
                else
                    aportacionHoraExtra = new AportacionContingenciasProfesionales(string.Empty, 0, 0, 0);

                return new AportacionContingenciasProfesionales(string.Empty, aportacion.Base.HasValue ? aportacion.Base.Value : 0, 0, (aportacion.Aportacion.HasValue ? aportacion.Aportacion.Value : 0) + (aportacionHoraExtra.Aportacion.HasValue ? aportacionHoraExtra.Aportacion.Value : 0));
            }
        }

        /// <summary>
        /// 2. Desempleo
        /// </summary>
        public AportacionContingenciasProfesionales AportacionDesempleo
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var resultado = this.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString()).FirstOrDefault();
                if (resultado != null)
                {
                    decimal baseFiniquito = 0;
                    decimal aportacionFiniquito = 0;
                    if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                    {
                        var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas).ToString());
                        if (concepto != null)
                        {
                            baseFiniquito = concepto.Base;
                            aportacionFiniquito = concepto.Aportacion;
                        }
                    }
                    return new AportacionContingenciasProfesionales(resultado.Descripcion, resultado.Base + baseFiniquito, resultado.Porcentaje, resultado.Aportacion + aportacionFiniquito);
                }
                else
                    return new AportacionContingenciasProfesionales();
            }
        }

        /// <summary>
        /// 2. Formación profesional
        /// </summary>
        public AportacionContingenciasProfesionales AportacionFormacionProfesional
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var resultado = this.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString()).FirstOrDefault();
                if (resultado != null)
                {
                    decimal baseFiniquito = 0;
                    decimal aportacionFiniquito = 0;
                    if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                    {
                        var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas).ToString());
                        if (concepto != null)
                        {
                            baseFiniquito = concepto.Base;
                            aportacionFiniquito = concepto.Aportacion;
                        }
                    }
                    return new AportacionContingenciasProfesionales(resultado.Descripcion, resultado.Base + baseFiniquito, resultado.Porcentaje, resultado.Aportacion + aportacionFiniquito);
                }
                else
                    return new AportacionContingenciasProfesionales();
            }
        }

        /// <summary>
        /// 2. Fondo de garantia salarial
        /// </summary>
        public AportacionContingenciasProfesionales AportacionFondoDeGarantiaSalarial
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                var resultado = this.ConceptosAportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()).FirstOrDefault();
                if (resultado != null)
                {
                    decimal baseFiniquito = 0;
                    decimal aportacionFiniquito = 0;
                    if (this.ReciboFiniquito != null && !this.ReciboFiniquito.ReciboSeparado)
                    {
                        var concepto = this.ReciboFiniquito.ConceptosAportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString());
                        if (concepto != null)
                        {
                            baseFiniquito = concepto.Base;
                            aportacionFiniquito = concepto.Aportacion;
                        }
                    }
                    return new AportacionContingenciasProfesionales(resultado.Descripcion, resultado.Base + baseFiniquito, resultado.Porcentaje, resultado.Aportacion + aportacionFiniquito);
                }
                else
                    return new AportacionContingenciasProfesionales();
            }
        }

        /// <summary>
        /// 3. Base de cot. adicional por horas extras
        /// </summary>
        public string BaseCotAdicionalPorHorasExtras
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                if (this.ConceptosHorasExtra != null && this.ConceptosHorasExtra.Count > 0)
                {
                    decimal? total = this.ConceptosHorasExtra.Sum(x => x.Base);
                    // Sum skips null bases, and an all-null set gives 0, shown as "0.00".
                    return total.HasValue ? total.Value.ToString("n2") : string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// 3. Base de cot. adicional por horas extras
        /// </summary>
        public string AportacionEmpresaCotAdicionalPorHorasExtras
        {
            get
            {
                if (!this.EsReciboNominaOficialTres)
                    return null;

                if (this.ConceptosHorasExtra != null && this.ConceptosHorasExtra.Count > 0)
                {
                    decimal? total = this.ConceptosHorasExtra.Sum(x => x.Aportacion);
                    return total.HasValue ? total.Value.ToString("n2") : string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Poblacion mas fecha 
        /// </summary>
        public string PoblacionMasFecha
        {
            get
            {
                // The date uses the current culture's month names. For example, a signing date in
                // March could read "Madrid 05 de marzo de 2024".
                return string.Format("{0} {1}", this.LocalidadCentro, this.FechaFirma.ToString("dd 'de' MMMM 'de' yyyy"));
            }
        }

        /// <summary>
        /// Anyadir texto para que se muestre al final de este recibo de nómina
        /// </summary>
        /// <param name="textoEspecialNomina"></param>
        public void AnyadirTextoEspecialNomina(string textoEspecialNomina)
        {
            if (!string.IsNullOrEmpty(textoEspecialNomina))
            {
                if (!string.IsNullOrEmpty(this.TextoEspecialNomina))
                {
                    // The same text is never appended twice. New text is joined directly after the
                    // existing text, with no separator.
                    if (!this.TextoEspecialNomina.Contains(textoEspecialNomina))
                        this.TextoEspecialNomina += textoEspecialNomina;
                }
                else
                    this.TextoEspecialNomina += textoEspecialNomina;
            }
        }

        public string DescripcionConceptoAtrasosConvenio { get; set;}

        /// <summary>
        /// Month the payslip accrues; the printed files go under its year and month.
        /// </summary>
        public DateTime FechaDevengo { get; set; }

        /// <summary>
        /// Start of the contract, for the settlement letter.
        /// </summary>
        public DateTime? FechaAlta { get; set; }

        /// <summary>
        /// Cause of the leave, for the settlement letter.
        /// </summary>
        public string CausaBaja { get; set; }

        /// <summary>
        /// Description of the contract, for the settlement letter.
        /// </summary>
        public string DescripcionContrato { get; set; }

        /// <summary>
        /// Kind of contract, for the settlement letter.
        /// </summary>
        public ModalidadContratoEnum? ModalidadContrato { get; set; }

        /// <summary>
        /// Whether the settlement letter is printed with the settlement.
        /// </summary>
        public bool ImprimirCartaDeFiniquitos { get; set; }

        /// <summary>
        /// Culture of the printed documents.
        /// </summary>
        public string CultureCode { get; set; }

        /// <summary>
        /// Company name used in the folder of the printed files.
        /// </summary>
        public string NombreEmpresaFichero { get; set; }

        /// <summary>
        /// Format of the printed file names.
        /// </summary>
        public FormatoNombreDocumentosDto Formato { get; set; }

        /// <summary>
        /// Format of the payslip file names.
        /// </summary>
        public FormatoNombreDocumentosDto FormatoNombreDocumentosNomina { get; set; }

        /// <summary>
        /// Contribution account of the payslip.
        /// </summary>
        public string NumeroAfiliacionSeguridadSocialEmpresa { get; set; }
    }
}
