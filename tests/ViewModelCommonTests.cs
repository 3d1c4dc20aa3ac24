/*
 * Checks the two shared view-model helpers. A RelayCommand must pass its Execute parameter to its
 * action unchanged, and setting one GabbieLiteModel property must raise PropertyChanged exactly
 * once, carrying that property's name.
 */
using System.Collections.Generic;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModelCommon;
using Xunit;

namespace GabbieLite.Tests
{
    public class ViewModelCommonTests
    {
        [Fact]
        public void RelayCommandHandsTheEnteredNameToItsAction()
        {
            object received = null;
            var command = new RelayCommand(parameter => received = parameter);

            command.Execute("Gaming");

            Assert.Equal("Gaming", received);
        }

        [Fact]
        public void BoundModelPropertyRaisesPropertyChangedWithItsName()
        {
            var model = new GabbieLiteModel();
            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.ShowPopup = true;

            // Comparing the whole list also proves that no other property name was raised.
            Assert.Equal(new[] { "ShowPopup" }, raised);
        }
    }
}
