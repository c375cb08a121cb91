/// <summary>
/// Acted on by an InteractorBase through OnInteract, gated by CanInteract.
/// </summary>
public interface IInteractable
{
    bool CanInteract { get; set; }

    void OnInteract(InteractorBase _interactor);
}
