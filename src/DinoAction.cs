/// <summary>
/// The dinosaur's states, in the order EnemyDinoState checks them.
/// </summary>
public enum DinoAction { idle, run, bite }
