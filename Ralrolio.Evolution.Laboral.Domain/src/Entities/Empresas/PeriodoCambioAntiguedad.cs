/*
 * Data-contract enum, values 1 to 7, for the month a seniority change takes effect relative to its
 * due date: that month, the next or previous one, January, or semester and fortnight rules; no
 * member is zero.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum PeriodoCambioAntiguedad
    {
        [EnumMember]
        MesVencimiento = 1,
        [EnumMember]
        SiguienteMesVencimiento = 2,
        [EnumMember]
        AnteriorMesVencimiento = 3,
        [EnumMember]
        EneroAnyoVencimiento = 4,
        [EnumMember]
        EneroAnyoSiguienteVencimientoSiVenceEnSegundoSemestre = 5,
        [EnumMember]
        InicioSemestreSiVenceEnPrimerOSegundoSemestre = 6,
        [EnumMember]
        SegunQuincenaVencimientoMesVencimientoOMesSiguiente = 7
    }
}
