/*
 * Header block of a data payload holding UserName, Password, SID, CPNY_COD and SND_ID as plain
 * strings, with no validation here.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class Head
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SID { get; set; }
        public string CPNY_COD { get; set; }
        public string SND_ID { get; set; }
    }
}
