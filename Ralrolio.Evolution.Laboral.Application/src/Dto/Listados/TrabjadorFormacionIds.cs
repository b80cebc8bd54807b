/*
 * Identifies one worker's training data for a department, year and month by four integers. The
 * fields are serialized through the data contract attributes. Equals and GetHashCode compare and
 * hash all four fields, so two instances built from the same numbers count as one key in a
 * dictionary or set.
 */
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    [DataContract]
    public class TrabjadorFormacionIds : IEquatable<TrabjadorFormacionIds>
    {
        public TrabjadorFormacionIds()
        {

        }

        public TrabjadorFormacionIds(int trabajadorID, int departamentoID, int anyo, int mes)
        {
            TrabajadorID = trabajadorID;
            DepartamentoID = departamentoID;
            Anyo = anyo;
            Mes = mes;
        }

        [DataMember]
        public int TrabajadorID { get; set; }

        [DataMember]
        public int DepartamentoID { get; set; }

        [DataMember]
        public int Anyo { get; set; }

        [DataMember]
        public int Mes { get; set; }

        public override bool Equals(object obj)
        {
            // A null argument or an object of another type becomes null through the as cast, so
            // the comparison returns false instead of throwing.
            return Equals(obj as TrabjadorFormacionIds);
        }

        public bool Equals(TrabjadorFormacionIds other)
        {
            if (other == null)
            {
                return false;
            }

            return TrabajadorID == other.TrabajadorID &&
                   DepartamentoID == other.DepartamentoID &&
                   Anyo == other.Anyo &&
                   Mes == other.Mes;
        }

        public override int GetHashCode()
        {
            // Starts at 17 and, for each field in turn, multiplies by 23 and adds the field's
            // value. With all four fields at zero the result is 17×23^4 = 4757297.
            int hashCode = 17;
            hashCode = hashCode * 23 + TrabajadorID.GetHashCode();
            hashCode = hashCode * 23 + DepartamentoID.GetHashCode();
            hashCode = hashCode * 23 + Anyo.GetHashCode();
            hashCode = hashCode * 23 + Mes.GetHashCode();
            return hashCode;
        }
    }
}
