/*
 * Consumes one medkit or energy drink from the caller's backpack and applies a random gain of 10
 * to 49. The argument is matched case-insensitively against seven names. Vida, salud and botiquin
 * use Botiquines and raise Vida, up to VidaMaxima; energia, energizante, redbull and monster use
 * Energizantes and raise Energia. Bad syntax, unknown names and missing items all return before
 * any reward, so only a used item grants 2 achievement points and starts the 150-unit cooldown
 * under "usar_meidicna".
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class UsarMedicinaComando : IChatCommand
    {
        public string PermissionRequired => "comando_interacciones_usar_medicina";

        public string Parameters => "%medicina%";

        public string Description => "Usar medicina.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The argument count is checked before the cooldown, so a malformed call never creates
            // or reads the cooldown entry.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :medicina %medicina%", 1);
                return;
            }
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("usar_meidicna"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("usar_meidicna", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["usar_meidicna"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["usar_meidicna"] + "/150]", 1);
                return;
            }
            string Medicina = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Medicina))
            {
                Session.SendWhisper("No se encontro el medicamento.", 1);
                return;
            }
            // Random.Next excludes its upper bound, so Aumento ranges from 10 to 49. It is rolled
            // once before the switch, even when the name turns out to be unknown.
            Random R = new Random();
            int Aumento = R.Next(10,50);
            // ToLower applies only to the match, so "Vida" and "VIDA" reach the same case as
            // "vida".
            switch (Medicina.ToLower())
            {
                case "vida":
                    {
                        // The item count is read before anything changes, and the item is removed
                        // only after the gain has been applied.
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) < 1)
                        {
                            Session.SendWhisper("No tienes botiquines entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        // Health is capped at VidaMaxima. With Vida 80, VidaMaxima 100 and Aumento
                        // 30, the sum of 110 is at least 100, so Vida becomes exactly 100 and the
                        // chat reports full health.
                        if (Session.GetRoleplay().Vida + Aumento >= Session.GetRoleplay().VidaMaxima)
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando toda su salud*", 6);
                            Session.GetRoleplay().Vida = Session.GetRoleplay().VidaMaxima;
                        }
                        else
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando " + Aumento + " de salud*", 6);
                            Session.GetRoleplay().Vida += Aumento;
                        }
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Botiquines, 1);
                        break;
                    }
                // "salud" and "botiquin" repeat the "vida" branch line for line.
                case "salud":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) < 1)
                        {
                            Session.SendWhisper("No tienes botiquines entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        if (Session.GetRoleplay().Vida + Aumento >= Session.GetRoleplay().VidaMaxima)
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando toda su salud*", 6);
                            Session.GetRoleplay().Vida = Session.GetRoleplay().VidaMaxima;
                        }
                        else
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando " + Aumento + " de salud*", 6);
                            Session.GetRoleplay().Vida += Aumento;
                        }
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Botiquines, 1);
                        break;
                    }
                case "botiquin":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) < 1)
                        {
                            Session.SendWhisper("No tienes botiquines entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        if (Session.GetRoleplay().Vida + Aumento >= Session.GetRoleplay().VidaMaxima)
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando toda su salud*", 6);
                            Session.GetRoleplay().Vida = Session.GetRoleplay().VidaMaxima;
                        }
                        else
                        {
                            Juego.Chat(Session, "*usa un botiquin recuperando " + Aumento + " de salud*", 6);
                            Session.GetRoleplay().Vida += Aumento;
                        }
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Botiquines, 1);
                        break;
                    }
                case "energia":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) < 1)
                        {
                            Session.SendWhisper("No tienes " + Medicina+ " entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        // The chat line echoes Medicina as typed, not lowered, so an argument of
                        // "RedBull" appears as "RedBull".
                        Juego.Chat(Session, "*toma un " + Medicina + " obteniendo " + Aumento + " de energia*", 6);
                        // Energia receives the full roll here; this branch does not compare the
                        // result with any maximum.
                        Session.GetRoleplay().Energia += Aumento;
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Energizantes, 1);
                        break;
                    }
                // These three names repeat the "energia" branch; only the echoed name differs.
                case "energizante":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) < 1)
                        {
                            Session.SendWhisper("No tienes " + Medicina + " entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        Juego.Chat(Session, "*toma un " + Medicina + " obteniendo " + Aumento + " de energia*", 6);
                        Session.GetRoleplay().Energia += Aumento;
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Energizantes, 1);
                        break;
                    }
                case "redbull":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) < 1)
                        {
                            Session.SendWhisper("No tienes " + Medicina + " entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        Juego.Chat(Session, "*toma un " + Medicina + " obteniendo " + Aumento + " de energia*", 6);
                        Session.GetRoleplay().Energia += Aumento;
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Energizantes, 1);
                        break;
                    }
                case "monster":
                    {
                        if (Session.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) < 1)
                        {
                            Session.SendWhisper("No tienes " + Medicina + " entre tus cosas, corre a comprar.", 1);
                            return;
                        }
                        Juego.Chat(Session, "*toma un " + Medicina + " obteniendo " + Aumento + " de energia*", 6);
                        Session.GetRoleplay().Energia += Aumento;
                        Session.GetRoleplay().EliminarObjeto(ObjetoMochila.Energizantes, 1);
                        break;
                    }

                default:
                    {
                        // Unknown names return here, before the achievement points and cooldown
                        // below are applied.
                        Session.SendWhisper("Uso del comando - :medicina %botiquin/energia%", 0);
                        return;
                    }
            }
            // This point is reached only after a successful case breaks out of the switch.
            Session.GetHabbo().GetStats().AchievementPoints += 2;
            Session.GetRoleplay().MultiplesColisiones["usar_meidicna"] = 150;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
