using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Datos adicionales para bases
    /// </summary>
    public class DBA : Entity
    {
        /// <summary>
        /// Cabecera del segmento DBA (3)
        /// </summary>
        public string CabeceraSegmentoDBA { get; set; }

        /// <summary>
        /// Causa de base adicional:
        ///	01= Contrato a tiempo parcial.
        ///	02= Jornada reducida.
        ///	03= Retribución y tiempo de trabajo inferiores a una jornada habitual.
        ///	04= Trabajo por períodos inferiores a un mes.
        ///	05= Excedente de trabajador no dedicado a cuidado de los hijos (<19/Discapacitado).
        ///	06= Excedente de trabajador no dedicado a cuidado hijos (>19/Discapacitado/6 F Famil Numeros).
        ///	07= Excedente de trabajador dedicado al cuidado de los hijos.
        ///	08= Reducción de jornada del cuidado del hijo menor de 12 años.
        ///	10= Reducción Guarda legal (Huérfano / Menor imposibilitado).
        ///	11= Excedente de trabajador por Agente Políticos Poder.
        ///	15= Reducción Prest. Nac Maternidad.
        ///	16= Reducción Prest. Nac Maternidad Menores Prematuros.
        ///	17= Reducción Prest. Nac Maternidad 1 Persona.
        ///	18= Reducción Prest. Nac Maternidad Hospitalizado.
        ///	19= Mutilado, Minusválido o Inválido.
        ///	20= Minusválidos y Mutilados.
        ///	25= Reducción Jornada Menores Ley16/1988 Principio Culminating.
        ///	30= Víctima de Violencia de Género. Trabajadoras Autónomas.
        ///	40= Excedencia trabajador Poderes Públicos. (Votado Parlamentos).
        ///	41= Excedencia trabajador Poderes Públicos. (Designado Otros Organos.).
        ///	42= Excedencia Trabajador (ISFAS).
        ///	43= Excedencia trabajador Poderes Públicos sin trienio.
        ///	45= Media Jornada Parcial.
        ///	46= Jornada Reducida. Congelada.
        ///	47= Mitad Tiempo.
        ///	48= Locutores de Radio en Horario Nocturno.
        ///	50= Actividad Agraria R.E.S. Sección 2ª.
        ///	51= Actividad Agraria R.E.S.Sección 2ª Especial.
        ///	55= Trabajador en Casa.
        ///	85= Resto de colectivos R.E. Autónomos.
        ///	86= Colectivo de Mediadores Concursales.
        ///	90= Actividad Agraria R.E Trabajadores por cuenta propia.
        ///	99= Resto de colectivos.
        ///	A1= Siderometalúrgica Directa.
        ///	A2= Siderometalúrgica Indirecta.
        ///	A3= Textil Doméstico.
        ///	A4= Colectivo de Uso Exclusivo Concursal.
        ///	A7= Siderometalúrgica indefinidos con 8 jornales e indefinidos discontinuos.
        ///	A8= Siderometalúrgica eventuales.
        ///	A9= Textil Domestico eventuales de más de 8 jornales.
        ///	B1= Szgdo. Trabaj. Tiempo parcial Autónomos.
        ///	B2= Autónomos don Gentte y Escritores HR.
        ///	C1= Profesión liberal.
        /// </summary>
        public string CausaBaseAdicional { get; set; }

        /// <summary>
        /// Retribuciones Anuales.
        /// </summary>
        public Nullable<int> RetribucionesAnualesPrevistas { get; set; }

        /// <summary>
        /// Horas de trabajo anuales previstas.
        /// Obligatorio para contratos a tiempo parcial.
        /// </summary>
        public Nullable<int> HorasTrabajoAnualesPrevistas { get; set; }

        /// <summary>
        /// Fecha Hasta.
        /// </summary>
        public Nullable<DateTime> FechaHasta { get; set; }

        /// <summary>
        /// Tipo de información a Comunicar
        ///	1 = Consulta deducciones autónomos
        ///	2 = Consulta socios trabajo
        ///	3 = Consulta retribuciones últimos 12 meses
        ///	4 = Consulta del último mes de cotización
        /// </summary>
        public Nullable<TipoInformacionEnum> TipoInformacion { get; set; }

        /// <summary>
        /// Fecha desde a Partir de tipo de información
        ///	1 = Consulta deducciones autónomos (No obligatorio)
        ///	2 = Consulta sociostrabajo (No obligatorio)
        ///	3 = Consulta retribuciones último mes (No obligatorio)
        ///	4 = Consulta último mes de cotización (No obligatorio)
        /// </summary>
        public Nullable<DateTime> FechaDesdeTipoInformacion { get; set; }

        /// <summary>
        /// Reservado (172)
        /// </summary>
        public string Reservado { get; set; }
    }
}
