using System.Resources;

namespace MultiTimerZ.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager _resourceManager = new ResourceManager("MultiTimerZ.Properties.Resources", typeof(Resources).Assembly);

        internal static string EvaluationInfoDialog_EvaluationExpired
        {
            get { return _resourceManager.GetString("EvaluationInfoDialog_EvaluationExpired"); }
        }
    }
}
