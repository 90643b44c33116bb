-- The game's Lua entry: LuaManager runs this file, then Main.
function Main()
	print("Main.lua: game started")
end

-- The SDK's answers: SDKManager calls these by name once the game is initialized.
Game = {}
function Game.SDKLogin(account) print("Game.SDKLogin", account) end
function Game.BuySuccess(order) print("Game.BuySuccess", order) end
function Game.SetSDKPlatform(platform) print("Game.SetSDKPlatform", platform) end
function Game.SetSDKArgument(argument) print("Game.SetSDKArgument", argument) end
function Game.SetDeviceInfo(info) print("Game.SetDeviceInfo", info) end
function Game.SetGameName(name) print("Game.SetGameName", name) end
function Game.SetSDKExtend(extend) print("Game.SetSDKExtend", extend) end
function Game.ShareSuccBack(result) print("Game.ShareSuccBack", result) end
function Game.SDKSwichAccount(result) print("Game.SDKSwichAccount", result) end

-- The socket's messages: SocketCommand calls this with the command id and the body (a ByteBuffer).
Network = {}
function Network.OnSocket(cmd, buffer) print("Network.OnSocket", cmd, buffer) end
