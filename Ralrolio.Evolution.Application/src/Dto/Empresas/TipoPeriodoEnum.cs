/*
 * Lists seventeen period types exchanged as a data contract: _01 to _12, _1T to _4T, and _OA.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    [DataContract]
    public enum TipoPeriodoEnum
    {        
        /// <summary>
        /// The members take implicit values from 0 in declaration order, so _01 is 0 and _OA is 16,
        /// and reordering them changes those numbers.
        /// </summary>
        [EnumMember]
        _01,
        [EnumMember]
        _02,
        [EnumMember]
        _03,
        [EnumMember]
        _04,
        [EnumMember]
        _05,
        [EnumMember]
        _06,
        [EnumMember]
        _07,
        [EnumMember]
        _08,
        [EnumMember]
        _09,
        [EnumMember]
        _10,
        [EnumMember]
        _11,
        [EnumMember]
        _12,
        [EnumMember]
        _1T,
        [EnumMember]
        _2T,
        [EnumMember]
        _3T,
        [EnumMember]
        _4T,
        [EnumMember]
        _OA
    }
}
