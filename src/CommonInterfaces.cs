using System.Threading.Tasks;

public interface IInputDetector
{
    /// <summary>
    /// Null means no direction was detected on this call.
    /// </summary>
    InputDirection? DetectInputDirection();
}

public interface IRandomWight
{
    int Wight { get; }
}

public interface ISequenceStep
{
    Task OnSequenceStep();
}

public interface ISingleton
{
    void OnSingleCreate();
}

public interface IUnRegister
{
    void UnRegister();
}
