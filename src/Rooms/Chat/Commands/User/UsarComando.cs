/*
 * Chat command that equips a named weapon from MisArmas as ArmaEquipada, applies its effect unless
 * an auto or avion is equipped, and refreshes web-socket stats when SocketsBarras is set. The
 * guards run in order: a true CambioArma, then the "usar" counter, then arrest without Motin, then
 * Frozen, Esposado or Muerto, then Trabajando without "policia", "swat" or "narco". The name in
 * Params[1] is resolved through GenObArmas. Working "policia" and "swat" players take a separate
 * branch limited to two weapons, and everyone else must own the weapon.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Armas;
using Plus.Sockets.Eventos;
using Plus.Sockets;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    class UsarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_combate_usar"; }
        }

        public string Parameters
        {
            get { return "%arma%"; }
        }

        public string Description
        {
            get { return "Equipar arma o objeto."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Returns without a whisper and before the cooldown check, so nothing changes while
            // CambioArma is set.
            if (Session.GetRoleplay().CambioArma)
                return;

            EstructuraArma Arma = null;

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("usar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("usar", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["usar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["usar"] + "/15]");
                return;
            }

            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Estas arrestado.");
                return;
            }

            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            if (Session.GetRoleplay().Trabajando)
            {
                // While Trabajando, only "policia", "swat" and "narco" pass; "narco" then goes
                // through the ownership branch below, like a player who is not working.
                if (!Juego.EmpleoPermiso(Session, "policia") && !Juego.EmpleoPermiso(Session, "swat") && !Juego.EmpleoPermiso(Session, "narco"))
                {
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                    return;
                }
            }

            // GenObArmas can return null for an unknown name, which is handled just below, as is
            // a missing name.
            Arma = Params.Length > 1 ? PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Params[1]) : null;

            if (Arma == null)
            {
                Session.SendWhisper("No se encontro el arma.");
                return;
            }

            // Weapons are compared by name, so asking for the one already held stops here without
            // touching the cooldown.
            if (Session.GetRoleplay().ArmaEquipada != null)
            {
                if (Session.GetRoleplay().ArmaEquipada.Arma == Arma.Arma)
                {
                    Session.SendWhisper("Ya estas usando esta arma.");
                    return;
                }
            }

            // While working, "policia" and "swat" may draw only "glock" or "paralizadora"; any
            // other name returns silently with no cooldown. The weapon is taken from MisArmas by
            // Arma.Id, the same key the ownership branch checks.
            if ((Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat")) && Session.GetRoleplay().Trabajando)
            {
                if (Arma.Arma != "glock" && Arma.Arma != "paralizadora") return;
                Session.GetRoleplay().CambioArma = false;

                Juego.Chat(Session, "*saca su " + Arma.Arma + " de su cinturon*", 6);
                Session.GetRoleplay().ArmaEquipada = Session.GetRoleplay().MisArmas[Arma.Id];

                // The effect is skipped when AutoEquipado or AvionEquipado is set, so the
                // vehicle's effect is not replaced.
                if (Session.GetRoleplay().AutoEquipado == null && Session.GetRoleplay().AvionEquipado == null) Session.GetHabbo().Effects().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);

                if (Session.GetRoleplay().SocketsBarras == true) WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
            }

            else if (Session.GetRoleplay().MisArmas.ContainsKey(Arma.Id))
            {
                Juego.Chat(Session, "*abre su mochila para sacar un " + Arma.Arma + "*", 6);
                Session.GetRoleplay().ArmaEquipada = Session.GetRoleplay().MisArmas[Arma.Id];

                // Ammo counts from the equipped object are whispered only for weapons with Rango
                // true; other weapons equip silently.
                if (Session.GetRoleplay().ArmaEquipada.Rango)
                        Session.SendWhisper("Tienes " + Session.GetRoleplay().ArmaEquipada.BalasCartucho + " balas en tu cartucho, y " + Session.GetRoleplay().ArmaEquipada.BalasInv + " balas en tu inventario.");

                if (Session.GetRoleplay().AutoEquipado == null && Session.GetRoleplay().AvionEquipado == null) Session.GetHabbo().Effects().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);

                if (Session.GetRoleplay().SocketsBarras == true) WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
            }

            else
            {
                // Reached when GenObArmas found the weapon but MisArmas has no entry for its Id.
                Session.SendWhisper("No tienes esta arma.");
            }

            // Set on every path that gets this far, including the not-owned whisper, so a failed
            // attempt to draw an unowned weapon still costs the 15 counter.
            Session.GetRoleplay().MultiplesColisiones["usar"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
