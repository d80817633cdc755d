namespace SyvoVel.Core
{
	/// <summary>
	/// Turns a model element into the native control of one skin.
	/// </summary>
	public interface ISkinFactory
	{
		object CreateNative(TorrizoElement model, TorrizoGate gate);
	}

	/// <summary>
	/// The native Grid/StackPanel that shows the navigator's current page.
	/// </summary>
	public interface IContainerControl
	{
		void SetView(object view);
	}
}
