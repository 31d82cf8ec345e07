namespace MultiTimerZ.Model
{
    /// <summary>
    /// The data service that ViewModelLocator registers.
    /// </summary>
    public interface IDataService
    {
    }
}
