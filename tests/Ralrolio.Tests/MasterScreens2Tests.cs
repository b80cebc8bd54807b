using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Notificacion;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The master screens on BaseEditableListViewModel with their own steps (contract clauses, extra-pay
    /// groups, wage items, notifications) followed through their service calls, in their order.
    /// </summary>
    [Collection("Start")]
    public class MasterScreens2Tests
    {
        [Fact]
        public void AnExtraPayGroupKeepsTheItemsAddedToItEachOnAMasterWageItem()
        {
            StartFixture.SignIn();
            var grupos = ContainerBootstrapper.Resolve<IConceptosPagasGarantiasService>();
            // The items are chosen among the master wage items, each row carrying its code.
            var salarioBase = grupos.GetConceptosSalariales().Single(c => c.Codigo == 2);
            var grupo = grupos.NewDto();
            grupo.Codigo = 91;
            // NewConcepto on the selected group, the item's flags ticked in the lower grid.
            var concepto = grupos.NewConcepto();
            concepto.ConceptoSalarial = salarioBase;
            concepto.PagasExtra = true;
            concepto.DiasPaga = 30;
            concepto.Parent = grupo;
            grupo.Conceptos.Add(concepto);
            grupos.SaveOrUpdate(grupo);

            var leido = Assert.Single(grupos.GetAll().Single(g => g.Codigo == 91).Conceptos);
            Assert.Equal(2, leido.ConceptoSalarial.Codigo);
            Assert.True(leido.PagasExtra);
            Assert.Equal(30m, leido.DiasPaga);
        }

        [Fact]
        public void TheWageItemsScreenListsTheMastersAndNotTheAgreementsCopies()
        {
            StartFixture.SignIn();
            var conceptos = ContainerBootstrapper.Resolve<IConceptosSalarialesService>();
            // An agreement's copy of the salary base, as the agreement screen saves it.
            var r = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            r.SaveOrUpdate(conceptos.CloneConceptoConvenioEntity(conceptos.GetConceptosSalarialesMaestro().Single(c => c.Codigo == 2).Id));

            var maestros = conceptos.GetConceptosSalarialesMaestro();
            Assert.Single(maestros, c => c.Codigo == 2);
            Assert.All(maestros, c => Assert.True(c.EsMaestro));
            Assert.True(conceptos.GetAll().Count(c => c.Codigo == 2) > 1);
        }
    }
}
