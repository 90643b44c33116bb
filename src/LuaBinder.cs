using LuaInterface;

/// <summary>
/// Registers every *Wrap class with the Lua state; LuaManager calls it once Lua has started.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		LuaFramework_LuaBehaviourWrap.Register(L);
		LuaFramework_PanelManagerWrap.Register(L);
		LuaFramework_SDKManagerWrap.Register(L);
		ManagerWrap.Register(L);
		ParticleAutoDestructionWrap.Register(L);
		RadarChartWrap.Register(L);
		ResourceManagerWrap.Register(L);
		Singleton_DraBonManagerWrap.Register(L);
		Singleton_GuideManagerWrap.Register(L);
		UIListBaseWrap.Register(L);
	}
}
