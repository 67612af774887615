using CadApiHelper.Test.Ui;
using Xunit;

namespace CadApiHelper.Tests
{
    /// <summary>
    /// J21: the commands that the test runner's window binds (the window itself is WPF and runs only
    /// in CAD).
    /// </summary>
    public class TestRunnerTests
    {
        [Fact]
        public void AGenericCommandBuiltOnAParameterlessActionCanRunAndRunsIt()
        {
            var runs = 0;
            var command = new RelayCommand<object>(() => runs++);
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
        }
    }
}
