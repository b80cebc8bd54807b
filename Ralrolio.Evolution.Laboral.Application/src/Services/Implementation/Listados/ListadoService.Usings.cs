namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    using Ralrolio.Core;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Data;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores;
    using System.IO.Compression;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    public partial class ListadoService : IListadoService
    {
    }
}
