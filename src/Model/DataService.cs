/*
 * Implements IDataService but declares no members of its own.
 */
namespace MultiTimerZ.Model
{
    public class DataService : IDataService
    {
    }
}
