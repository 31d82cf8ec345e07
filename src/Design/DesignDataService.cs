using MultiTimerZ.Model;

namespace MultiTimerZ.Design
{
    /// <summary>
    /// The data service that ViewModelLocator registers inside the designer.
    /// </summary>
    public class DesignDataService : IDataService
    {
    }
}
