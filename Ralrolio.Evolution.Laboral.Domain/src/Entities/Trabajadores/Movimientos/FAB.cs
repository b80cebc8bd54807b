using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Datos Adicionales del movimiento.
    ///	La cabecera del segmento FAB tiene que venir siempre informada con la palabra FAB:
    /// 	? Actuación solicitada.
    ///     ? Situación del trabajador: En el cabecero del movimiento estará la relación
    ///     laboral del trabajador (fecha de alta y fecha de baja, si es que tiene), y aquí
    ///     esta le situación una vez que la relación laboral sea modificada por el
    ///     movimiento que se está comunicando.
    ///     ? Fecha de efecto. (Si no es el primer movimiento que manda sobre un
    ///     trabajador, impedir su comunicación si la nueva fecha es anterior a la
    ///     declarada en el anterior enviado)
    ///     ? Grupo de Cotización.
    ///     ? Grado de Discapacidad.
    ///     ? Clave de contrato de trabajo.
    ///     ? Condición de desempleado.
    ///     ? Mujer Subrepresentada.
    ///     ? Coeficiente en tiempo parcial.
    ///     ? Colectivo del trabajador.
    ///     ? Indicador de impresión.
    ///     ? Categoría Profesional.
    ///     ? Fecha nacimiento.
    ///     ? Sexo.
    ///     ? Programa fomento de empleo.
    /// </summary>
    public class FAB : Entity
    {
        /// <summary>
        /// Cabecera del Segmento FAB (3)
        /// </summary>
        public string CabeceraSegmentoFAB { get; set; }

        /// <summary>
        /// Acción:
        ///	Blancos
        ///	A= Movimiento inicial de Notificación de Retorno FPV
        /// </summary>
        public string Accion { get; set; }

        /// <summary>
        /// Situación:
        ///	1= Alta (Situación).
        ///	2= Baja.
        /// </summary>
        public string Situacion { get; set; }

        /// <summary>
        /// Fecha Real
        /// </summary>
        public Nullable<DateTime> FechaReal { get; set; }

        /// <summary>
        /// Literal con números que indican el grupo de cotización:
        ///	1=Ingenieros y Licenciados.
        ///	2=Ingenieros Téc., Perito y Ayudantes
        ///	3=Jefes Administrativos y de Taller.
        ///	4=Ayudante no Titulados.
        ///	5=Oficiales Administrativos
        ///	6=Subalternos.
        ///	7=Oficiales de 1ª y 2ª (indistintamente).
        ///	8 = Oficiales de 3ª (Imprenta y Envasador/Manipulador Agrario)
        ///	9=Especialistas (Impresión de Etiquetas, Estibadores Portuarios, Del mar de
        ///	    Pesca Litoral, Del mar de Pesca no Litoral
        ///	10=Peón Cualificado (Imprenta).
        ///	11=Peón Especializado (Impresión de Etiquetas, Del mar de Pesca Litoral, Del
        ///	    mar de Pesca no Litoral).
        ///	12=Peón.
        ///	13=Aprendices y Menores de 16/18 años (Afiliación por este concepto)
        /// </summary>
        public string GrupoCotizacion { get; set; }

        /// <summary>
        /// Indicativo Grupo cotización Diario:
        ///	x
        /// </summary>
        public string IndicativoGrupoCotizacionDiario { get; set; }

        /// <summary>
        /// Grado de discapacidad:
        /// 	1  Entre 33% y 65%.
        /// 	2  Igual o Superior al 65%.
        ///	Aprendiz y menor de 16 años.
        ///	Blanco Resto de Casos.
        /// </summary>
        public string GradoDiscapacidad { get; set; }

        /// <summary>
        /// Clave contrato de trabajo
        ///	No aplicable.
        ///	1= Contrato de duración determinada a tiempo completo-.
        ///	2= Contrato de duración determinada a tiempo parcial..
        ///	3= Contrato de trabajo temporal.
        ///	4= Contrato de duración indefinida fijos discontinuos.
        ///	5= Contrato de duración indefinida especial personas con discapacidad.
        ///	6= Contrato de duración indefinida.
        ///	8= Contrato de duración indefinida a tiempo parcial.
        /// </summary>
        public string ClaveContratoTrabajo { get; set; }

        /// <summary>
        /// Condición desempleado
        ///	No aplicable.
        ///	1= Desempleado.No
        ///	2= Transformación ocupación desempleado en otro código.
        ///	3= Altas provocadas por ERTE, ERE's, Cierre de Empresa, Sentencias Judiciales...
        ///	Se aplicará exención cuando se den estas circunstancias
        /// </summary>
        public string CondicionDesempleado { get; set; }

        /// <summary>
        /// Mujer Subrepresentada.
        /// S=Sí es una mujer subrepresentada.
        /// Vacío = No es mujer subrepresentada.
        /// Aplica solo para actividades donde el colectivo del trabajador sea:
        /// ‐ Subrepresentadadas 70% (actividades entre campo 007.)
        /// ‐ Subrepresentadas 60% (actividades entre campo 006.)
        /// </summary>
        public string MujerSubrepresentada { get; set; }

        /// <summary>
        /// Coeficiente de tiempo parcial.
        /// </summary>
        public string CoeficienteTiempoParcial { get; set; }

        /// <summary>
        /// Colectivo del trabajador:
        ///	Valor numérico que determina el colectivo al que pertenece el trabajador:
        ///	000 = La afiliación no corresponde al ámbito de la exención
        ///	007 = Menores de 30 años subrepresentadas 70%
        ///	006 = Menores de 30 años subrepresentadas 60%
        ///	004 = Menores de 30 años resto de ámbitos
        ///	003 = Mayores de 45 años subrepresentadas 70%
        ///	002 = Mayores de 45 años subrepresentadas 60%
        ///	001= Mayores de 45 años REST
        ///	005 = Mujeres subrepresentadas ‐menores 30 y mayores de 45‐
        ///	Lo hemos modificado para separar los casos entre afiliaciones con códigos ámbito de la extinta
        ///	exención 0 7,0 6 y 0 4 (donde corresponden 70%, 60% o de forma indiferenciada) frente a los de
        ///	afiliaciones correspondientes a los códigos ámbito de la extinta exención 0 3, 0 2 y 0 1 que todos
        ///	corresponden siempre al colectivo 70%.
        /// </summary>
        public string ColectivoTrabajador { get; set; }

        /// <summary>
        /// Indicador de impresión.
        /// </summary>
        public string IndicadorImpresion { get; set; }

        /// <summary>
        /// Categoría Profesional
        /// No aplicable.
        /// ‐ Ingeniero Técnico de Obras Públicas.
        /// ‐ Ingeniero de Caminos Canales y Puertos.
        /// ‐ Ingeniero Agrónomo.
        /// ‐ Arquitecto Técnico Aparejador
        /// ‐ Capataz Agrícola.
        /// ‐ Capataz de Aserradero‐Laminación de Madera.
        /// ‐ Administrativo.
        /// ‐ Auxiliar Administrativo
        /// ‐ Ordenanza.
        /// ‐ Vigilante.
        /// ‐ Ayudante no Titulado o Auxiliar Técnico.
        /// ‐ Maestro de Obras y Jefe de Obra.
        /// ‐ Peón Cualificado.
        /// ‐ Peón Especializado.
        /// ‐ Peón Ordinario.
        /// </summary>
        public string CategoriaProfesional { get; set; }

        /// <summary>
        /// Fecha de Nacimiento.
        /// Obligatoria para “Movimiento inicial de Notificación de Retorno Funcionarios Públicos y
        /// otros colectivos.” (Acción = A) y tipo de Afiliación = '1' Mutualidades. Para todos los demás
        /// no procede.
        /// </summary>
        public Nullable<DateTime> FechaNacimiento { get; set; }

        /// <summary>
        /// Sexo.
        /// Obligatorio para “Movimiento inicial de Notificación de Retorno Funcionarios Públicos y otros
        /// colectivos.” (Acción = A) y tipo de Afiliación = '1' Mutualidades.
        /// Para todos los demás no procede.
        /// </summary>
        public int Sexo { get; set; }

        /// <summary>
        /// Reservado (19)
        /// </summary>
        public string Reservado { get; set; }

        /// <summary>
        /// Valores fijos de exclusión.
        ///	0005 Jornada de trabajo al mes inferior a 90 horas.
        ///	0006 Jornada de trabajo mensual superior a 90 horas.
        ///	0011 Contrato específico para formación (guana).
        /// </summary>
        public int ExclusionDesempleoCeseActividad { get; set; }

        /// <summary>
        /// Coeficiente actividad huelga parcial ERE's.
        /// </summary>
        public string CoeficienteActividadHuelgaParcialERE { get; set; }

        /// <summary>
        /// Mujer reincorporada.
        /// S=Sí es una mujer reincorporada
        /// Vacío=No es mujer reincoporada
        /// </summary>
        public string MujerReincorporada { get; set; }

        /// <summary>
        /// Incapacitado readmitido.
        /// S= incapacitado readmitido
        /// V=Vacío, incapacitado no readmitido
        /// </summary>
        public string IncapacitadoReadmitido { get; set; }

        /// <summary>
        /// Trabajador de Autónomo.
        /// S= trabajador de autónomo
        /// V=Vacío, trabajador no de autónomo
        /// </summary>
        public string TrabajadorDeAutonomo { get; set; }

        /// <summary>
        /// 5 JR Semana Segun Convenio.
        /// S= 5 JR Semana Segun Convenio
        /// V=Vacío, sin 5 JR Semana Segun Convenio
        /// </summary>
        public string CincoJRSemanaSegunConvenio { get; set; }

        /// <summary>
        /// Indicativo de número de trabajadores en la empresa.
        ///  Se informará por parte de DGOSS, Se indica un valor numérico.
        /// </summary>
        public string IndicativoNumeroTrabajadoresEmpresa { get; set; }

        /// <summary>
        /// Relación laboral de Carácter Especial.
        /// S= Relación laboral de Carácter Especial
        /// V=Vacío, sin relación laboral de Carácter Especial
        /// </summary>
        public string RelacionLaboralCaracterEspecial { get; set; }

        /// <summary>
        /// Tipo de inactividad.
        ///	Resumen:
        ///		0.No es afiliación de inactividad o es de CGIF y no cumplimenta el campo
        ///		3.Es afiliación a estudiantes todo el día.
        ///		4.Es afiliación a becarios con 192 horas al mes.
        ///	Detalles:
        ///		Caso 1-Es afiliación de “trabajadores que ceden los derechos a la Prestación Contributiva por Maternidad o de Paternidad” o
        ///		afiliación de cooperativistas que no se les computa 192 días a efectos de Maternidad o de Paternidad ,Se informará con 0
        ///		Caso 2- Es afiliación a Estudiantes y a becarios que no tienen 192 horas. No se informa nunca porque no tiene exoneración del FOGASA.
        ///		Caso 3- Es afiliación a Estudiantes todo el día, Se informa con valor 3
        ///		Caso 4- Es afiliación a becarios con 192 horas al mes. Se informa con valor 4
        /// </summary>
        public string TipoInactividad { get; set; }

        /// <summary>
        /// Declaración responsable de formación.
        /// Este campo hay que informarlo con independencia de los valores incluidos en el
        /// campo 011 del FAB.
        /// Es excluyente con el campo 50 EXC tipo Explotación/Clave Tipo 9. Por tanto si se
        /// informa este campo no se puede informar ese tipo de Explotación/Clave del
        /// campo 50 EXC y viceversa.
        /// </summary>
        public string DeclaracionResponsableFormacion { get; set; }

        /// <summary>
        /// Aplicación de exoneraciones al trabajador (Extinto).
        /// 	0 = A la afiliación de trabajador de autónomo subordinado que tengan la consideración de
        ///         colectivos subrepresentados no se le aplican las exoneraciones.
        ///     1 = A la afiliación de trabajador de autónomo subordinado que tengan la consideración de
        ///         colectivos subrepresentados se le aplican las exoneraciones, previstas en el art. 113.4
        ///         de la Ley General de la Seguridad Social, incluida la entonces existente entre los
        ///         códigos:-251, 242 y el -84.
        /// </summary>
        public string AplicacionExoneracionesTrabajador { get; set; }

        /// <summary>
        /// (Extinta en 2022) Exclusión Social o Víctimas Violencia Género.
        /// Valor numérico que determina si la afiliación pertenece a este colectivo:
        ///	0= La Afiliación no corresponde al ámbito de la exención
        ///	1= Dicha exención se le aplica a este trabajador
        /// </summary>
        public string ExclusionSocialVictimas { get; set; }

        /// <summary>
        /// (Extinta en 2022) Renta Activa de Inserción.
        ///	0= La afiliación no corresponde al ámbito de la exención
        ///	1= Dicha exención se le aplica a este trabajador
        /// </summary>
        public string RentaActivaInsercion { get; set; }

        /// <summary>
        /// (Extinta 2022) Trabajadoras empleadas del hogar en los 24 meses siguientes al
        /// alumbramiento del hijo/a.
        /// </summary>
        public string Trabajadoras24MesesSiguientesAlumbramiento { get; set; }
    }
}
