using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// The balance of an account in a fiscal year.
    /// </summary>
    [MapFrom(typeof(Saldo))]
    public class SaldoDto : BaseDto
    {
        public double Valor { get; set; }
    }
}
