/*
 * Drives the city commands end to end through the shared test server. Each test logs players in
 * and places them in rooms, sets their roleplay and Habbo fields directly, sends chat commands as
 * text, and asserts on the captured output and on rows read with Consulta. Rol and Poner shorten
 * the usual lookups. Between repeats, tests clear a command's entry in MultiplesColisiones so the
 * next attempt is not held back. Tests end by logging players out, and several then read columns
 * that logout is expected to have saved. Timed actions are either waited out with a delay passed
 * to Ejecutar or forced to finish with Terminar on the player's timer.
 */
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using static Plus.HabboHotel.Roleplay.Rol;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// The everyday city commands: bank, taxi, phone, money, bounties, bail, the wanted list,
    /// relations, houses, emotes, medicine, suicide, food, reading and the gym. Fabio (a bank
    /// teller), Gema and Hector (a waiter) play them.
    /// </summary>
    public class CiudadTests
    {
        /// <summary>
        /// Looks up the connected client by name through Servidor.Cliente and returns its roleplay
        /// state; the player must be logged in, since the result of Cliente is dereferenced
        /// directly.
        /// </summary>
        private static Rol Rol(string Nombre)
        {
            return Cliente(Nombre).GetRoleplay();
        }

        /// <summary>
        /// Puts the player on the tile, facing the rotation, as if they had walked there.
        /// </summary>
        private static void Poner(string Nombre, int X, int Y, int Rotacion = 2)
        {
            // The coordinates are written straight onto the room user and its movement is then
            // cleared, so the player stands on the given tile instead of carrying on with a walk;
            // rotation defaults to 2 unless a test needs the player facing a particular tile.
            RoomUser Usuario = Cliente(Nombre).GetRoomUser();
            Usuario.X = X;
            Usuario.Y = Y;
            Usuario.ClearMovement(false);
            Usuario.RotBody = Rotacion;
        }

        [Fact]
        public void ElCajeroAutomaticoMuestraGuardaYDaDinero()
        {
            Servidor.Ejecutar("login gema", "gema enter 8");
            Poner("gema", 7, 7);
            Rol("gema").CuentaBancaria = 1000;
            Cliente("gema").GetHabbo().Credits = 5000;
            // Gema starts with 1000 in the bank and 5000 credits. The word amount is refused.
            // Depositing 300 leaves 4700 and 1300. The 30000 withdrawal is over the 25,000 cap and
            // changes nothing. Withdrawing 100 ends at 4800 in the wallet and 1200 in the bank.
            string Salida = Servidor.Ejecutar("gema say :saldo", "gema say :depositar diez", "gema say :depositar 300", "gema say :retirar 30000", "gema say :retirar 100");
            int Billetera = Cliente("gema").GetHabbo().Credits;
            Servidor.Ejecutar("gema logout");

            Assert.Contains("[gema] shout gema: $1000 en su cuenta bancaria*", Salida);
            Assert.Contains("[gema] whisper: La cantidad no es valida.", Salida);
            Assert.Contains("[gema] shout gema: hace una transacción y deposita $300 en su cuenta bancaria*", Salida);
            Assert.Contains("[gema] whisper: La cantidad maxima para retirar son $25,000 en el cajero", Salida);
            Assert.Contains("[gema] shout gema: hace una transacción y retira $100 en su cuenta bancaria*", Salida);
            Assert.Equal(4800, Billetera);
            // The balance is read from the row for id 601 after logout, so this checks the stored
            // value, not only the in-memory one.
            Assert.Equal("1200", Servidor.Consulta("SELECT cuenta_bancaria FROM rol_usuarios WHERE id = 601"));
        }

        [Fact]
        public void ElCajeroDelBancoAtiendeAOtroYCambiaSusRoles()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 8", "gema enter 8");
            Rol("fabio").Trabajando = true;
            Rol("gema").CuentaBancaria = 1000;
            Cliente("gema").GetHabbo().Credits = 5000;
            Cliente("gema").GetHabbo().GOTWPoints = 2;
            Cliente("gema").GetHabbo().Diamonds = 0;
            // Fabio works as a teller and moves Gema's money: 1000 in the bank plus 100 deposited
            // minus 300 withdrawn leaves 800. Her wallet goes 5000 - 100 + 300 and then gains
            // 20000 from exchanging her 2 roles for bills.
            string Salida = Servidor.Ejecutar("fabio say :depositar gema 100", "fabio say :retirar gema 300", "fabio say :cambiarmoneda gema roles billetes");
            Rol("fabio").Trabajando = false;
            // With one role left and Fabio off duty, Gema's own exchange turns it into 1 diamond.
            // Clearing the cambiar_moneda entry lets her second attempt reach the roles check,
            // which refuses it because none are left.
            Cliente("gema").GetHabbo().GOTWPoints = 1;
            Salida += Servidor.Ejecutar("gema say :cambiarmoneda roles diamantes");
            Rol("gema").MultiplesColisiones["cambiar_moneda"] = 0;
            Salida += Servidor.Ejecutar("gema say :cambiarmoneda roles diamantes");
            int Billetera = Cliente("gema").GetHabbo().Credits, Banco = Rol("gema").CuentaBancaria, Diamantes = Cliente("gema").GetHabbo().Diamonds;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[gema] shout fabio: deposito $100 en la cuenta bancaria de gema*", Salida);
            Assert.Contains("[gema] shout fabio: retiro $300 de la cuenta bancaria de gema*", Salida);
            Assert.Contains("[gema] shout gema: cambio sus roles por diamantes*", Salida);
            Assert.Contains("[gema] whisper: No tienes roles.", Salida);
            Assert.Equal(5000 - 100 + 300 + 20000, Billetera);
            Assert.Equal(800, Banco);
            Assert.Equal(1, Diamantes);
        }

        [Fact]
        public void ElTaxiLlevaALaSalaYSePuedeCancelar()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Fabio's taxi to room 8 is announced. Gema's taxi is requested and then cancelled,
            // and stopping a taxi nobody ordered is refused.
            string Salida = Servidor.Ejecutar("fabio say :taxi diez", "fabio say :taxi 8", "gema say :parartaxi", "gema say :taxi 8", "gema say :parartaxi");
            // The taxi timer is cut to 1000 so the 1600 wait covers it; Fabio ends in room 8 while
            // Gema, who cancelled, stays in room 1.
            Rol("fabio").AdmTiempos.TiemposActivos["taxi"].TiempoRestante = 1000;
            Salida += Servidor.Ejecutar(1600);
            int SalaFabio = Cliente("fabio").GetHabbo().CurrentRoomId, SalaGema = Cliente("gema").GetHabbo().CurrentRoomId;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: Ya te encuentras en la sala.", Salida);
            Assert.Contains("[gema] shout fabio: solicita un taxi con direccion a Banco (ID: 8)*", Salida);
            Assert.Contains("[gema] whisper: No haz solicitado ningun taxi.", Salida);
            Assert.Contains("[gema] shout gema: cancelo su taxi*", Salida);
            Assert.Contains("[gema] shout gema: el taxi cancelo el viaje*", Salida);
            Assert.Equal(8, SalaFabio);
            Assert.Equal(1, SalaGema);
        }

        [Fact]
        public void ElMovilLlevaLlamadasYRespuestasConLaSenalActivada()
        {
            // Fabio and Gema are in different rooms, so the call crosses rooms. A call before the
            // signal is on is refused and an unknown mode shows the usage line. Both players must
            // switch to movil before Fabio's message and Gema's reply arrive as notices. After
            // Fabio logs out, Gema's reply finds no one.
            string Salida = Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 2", "fabio say :movil gema hola",
                "fabio say :cambiarmodo nada", "fabio say :cambiarmodo movil", "gema say :cambiarmodo movil", "fabio say :movil gema hola gema",
                "gema say :responder que tal", "fabio logout", "gema say :responder sigues", "gema logout");

            Assert.Contains("[fabio] whisper: No puedes realizar esto hasta que actives tu señal movil.", Salida);
            Assert.Contains("[fabio] whisper: Uso del comando - :cambiarmodo %sonidos/barras/pantallas/mapa/movil/radio%", Salida);
            Assert.Contains("[gema] whisper: Se activo el movil.", Salida);
            Assert.Contains("[gema] motd:\n¡Nueva llamada!\n\nDe: fabio", Salida);
            Assert.Contains("Mensaje: \nhola gema\n", Salida);
            Assert.Contains("[fabio] motd:\n¡Nueva llamada!\n\nDe: gema", Salida);
            Assert.Contains("Mensaje: \nque tal\n", Salida);
            Assert.Contains("[gema] whisper: El usuario no fue encontrado.", Salida);
        }

        [Fact]
        public void DarPasaDineroYBalasDelArmaEquipada()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            Cliente("fabio").GetHabbo().Credits = 5000;
            Cliente("gema").GetHabbo().Credits = 5000;
            // The 999999 gift is more than Gema's 5000 and is refused; clearing the dar entry lets
            // the 100 gift go through, giving 5100 and 4900.
            string Salida = Servidor.Ejecutar("gema say :dar fabio dinero 999999");
            Rol("gema").MultiplesColisiones["dar"] = 0;
            Salida += Servidor.Ejecutar("gema say :dar fabio dinero 100");
            // Both players equip the weapon held under key 1, with 10 and 24 rounds. Fabio giving
            // 5 leaves 5 and 29, which are read back from the arma_id 1 rows of users 600 and 601.
            Rol("fabio").ArmaEquipada = Rol("fabio").MisArmas[1];
            Rol("gema").ArmaEquipada = Rol("gema").MisArmas[1];
            Rol("fabio").ArmaEquipada.BalasInv = 10;
            Rol("gema").ArmaEquipada.BalasInv = 24;
            Salida += Servidor.Ejecutar("fabio say :dar gema municion 5");
            int Fabio = Cliente("fabio").GetHabbo().Credits, Gema = Cliente("gema").GetHabbo().Credits;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[gema] whisper: No tienes el dinero suficiente.", Salida);
            Assert.Contains("[fabio] shout gema: abre su billetera y le da 100 billetes a fabio*", Salida);
            Assert.Equal(5100, Fabio);
            Assert.Equal(4900, Gema);
            Assert.Equal("5", Servidor.Consulta("SELECT balas_inv FROM rol_usuarios_armas WHERE usuario_id = 600 AND arma_id = 1"));
            Assert.Equal("29", Servidor.Consulta("SELECT balas_inv FROM rol_usuarios_armas WHERE usuario_id = 601 AND arma_id = 1"));
        }

        [Fact]
        public void LaRecompensaQuedaAunqueAlguienEsteFueraDeLasSalas()
        {
            Servidor.Ejecutar("login fabio", "login gema", "login hector", "fabio enter 1", "gema enter 1");
            Cliente("fabio").GetHabbo().Credits = 5000;
            // Hector is logged in but never enters a room, and the bounty still goes through. 100
            // is under the 500 minimum. 600 is accepted and taken from Fabio's 5000, leaving 4400,
            // and Gema is flagged with a prize of 600.
            string Salida = Servidor.Ejecutar("fabio say :recompensa gema 100", "fabio say :recompensa gema 600");
            bool Recompensa = Rol("gema").Recompensa;
            int Premio = Rol("gema").PremioRecompensa, Billetera = Cliente("fabio").GetHabbo().Credits;
            Servidor.Ejecutar("fabio logout", "gema logout", "hector logout");

            Assert.Contains("[fabio] whisper: La recompensa debe ser minimo de $500.", Salida);
            Assert.Contains("[gema] whisper: [RECOMPENSAS] Estan ofreciendo una recompensa por ti.", Salida);
            Assert.Contains("[fabio] whisper: [RECOMPENSAS]: gema fue agregado a la lista de recompensas por $600.", Salida);
            Assert.True(Recompensa);
            Assert.Equal(600, Premio);
            Assert.Equal(4400, Billetera);
        }

        [Fact]
        public void LaFianzaLiberaAlPresoSiAlcanzaElDinero()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 4", "gema enter 4");
            Rol("gema").Arrestado = true;
            Rol("gema").ArrestadoDurante = 10;
            Cliente("fabio").GetHabbo().Credits = 100;
            // Gema is marked arrested with ArrestadoDurante 10, for which the bail is 900. With
            // 100 credits Fabio is only told the amount; with 5000 he pays it, leaving 4100, and
            // she is released.
            string Salida = Servidor.Ejecutar("fabio say :fianza gema");
            Cliente("fabio").GetHabbo().Credits = 5000;
            Salida += Servidor.Ejecutar("fabio say :fianza gema");
            bool Arrestada = Rol("gema").Arrestado;
            int Billetera = Cliente("fabio").GetHabbo().Credits;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: Necesitas 900 billetes para pagar la fianza.", Salida);
            Assert.Contains("[gema] shout fabio: pago la fianza de gema*", Salida);
            Assert.False(Arrestada);
            Assert.Equal(4100, Billetera);
        }

        [Fact]
        public void BuscadosListaALosBuscados()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Asked with no one on the list, the command answers that it is empty.
            string Vacia = Servidor.Ejecutar("fabio say :buscados");
            Rol("gema").MotivoBuscado = "robo";
            Rol("gema").NivelBuscado = 3;
            Rol("gema").UltimaSala = 1;
            // Gema is added to the shared static list by hand and removed in finally, so she is
            // not left on it for later tests if the command throws. The notice shows the reason,
            // NivelBuscado as minutes and UltimaSala as the room she was seen in.
            Juego.ListaBuscados.Add(Cliente("gema"));
            string Salida;
            try
            {
                Salida = Servidor.Ejecutar("fabio say :buscados");
            }
            finally
            {
                Juego.ListaBuscados.Remove(Cliente("gema"));
            }
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: La lista de buscados esta vacia.", Vacia);
            Assert.Contains("[fabio] motd:\n-- Lista de Buscados --\n\n- gema por robo, durante 3 minuto(s) y fue visto en: 1\n", Salida);
        }

        [Fact]
        public void PoliciaPoofYSalir()
        {
            // The first :poof sets the motto to Ciudadano, which Gema sees as a change; the second
            // comes too soon and gets the 10/10 whisper. :salir disconnects Fabio, so Gema sees
            // him leave and Cliente no longer finds him.
            string Salida = Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1", "fabio say :policia", "fabio say :poof", "fabio say :poof", "fabio say :salir");
            bool Desconectado = Cliente("fabio") == null;
            Servidor.Ejecutar("gema logout");

            Assert.Contains("[gema] shout fabio: solicito la ayuda de la policia*", Salida);
            Assert.Contains("[gema] changes fabio: Ciudadano", Salida);
            Assert.Contains("[fabio] whisper: Relajate! [10/10]", Salida);
            Assert.Contains("[gema] leaves: fabio", Salida);
            Assert.True(Desconectado);
        }

        [Fact]
        public void RelacionPideNoviazgoYTerminaLaPareja()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Marriage needs the church and is refused in room 1; a courtship request waits for
            // Gema's :aceptar.
            string Salida = Servidor.Ejecutar("fabio say :relacion matrimonio gema", "fabio say :relacion novios gema");
            Salida += Servidor.Ejecutar("gema say :aceptar");
            // Each RelacionId holds the partner's user id, so Fabio's 601 and Gema's 600 combine
            // as 601 * 1000 + 600 = 601600.
            int Pareja = Rol("fabio").RelacionId * 1000 + Rol("gema").RelacionId;
            Servidor.Ejecutar("fabio logout");
            // Another name, offline, is not the partner: the pair stays.
            Salida += Servidor.Ejecutar("gema say :relacion terminar tomas", "login fabio", "fabio enter 1", "gema say :relacion terminar fabio");
            // Ending with Fabio after he logs back in clears both ids to 0 and tells him by
            // whisper.
            int Fabio = Rol("fabio").RelacionId, Gema = Rol("gema").RelacionId;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: Necesitan estar en la iglesia para realizar esto.", Salida);
            Assert.Contains("[gema] whisper: fabio esta pidiendo que seas su novi@, usa :aceptar", Salida);
            Assert.Contains("[fabio] shout gema: acepto y ahora es novi@ de fabio*", Salida);
            Assert.Equal(601600, Pareja);
            Assert.Contains("[gema] alert: No se encontro el usuario", Salida);
            Assert.Contains("[fabio] whisper: gema termino contigo.", Salida);
            Assert.Equal(0, Fabio);
            Assert.Equal(0, Gema);
        }

        [Fact]
        public void VenderCasaLaPoneEnVentaSoloParaSuDueno()
        {
            // The house row is reset to not for sale at price 0 first, so the final check of
            // forsale and price shows what this run wrote. Gema, who does not own the house, tries
            // too. Fabio's word amount is invalid, and his 30000 puts the house on sale, which
            // Gema receives as a CNN notice.
            Servidor.Consulta("UPDATE rol_casas SET forsale = '0', price = 0 WHERE id = 600");
            string Salida = Servidor.Ejecutar("login fabio", "login gema", "fabio enter 600", "gema enter 600", "gema say :vendercasa 5",
                "fabio say :vendercasa mucho", "fabio say :vendercasa 30000", "fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: Cantidad invalida.", Salida);
            Assert.Contains("[gema] whisper: [CNN] fabio esta vendiendo su terreno/casa en la sala [600] Casa de Fabio.", Salida);
            Assert.Equal("1 30000", Servidor.Consulta("SELECT CONCAT(forsale, ' ', price) FROM rol_casas WHERE id = 600"));
        }

        [Fact]
        public void LasInteraccionesSeHacenJuntoAlOtro()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Without a target, :abrazo and :autografo only print their usage lines.
            string Salida = Servidor.Ejecutar("fabio say :abrazo", "fabio say :autografo");
            foreach (string Linea in new[] { ":abrazo gema", ":autografo gema", ":besar gema", ":bofetada gema", ":escupir gema", ":lamerpies gema",
                ":moco gema", ":patada gema", ":vomitar gema", ":respirar gema", ":girar", ":saltar" })
            {
                // All these interactions use the interaccion entry, so it is cleared before every
                // line; :girar and :saltar take no target.
                Rol("fabio").MultiplesColisiones["interaccion"] = 0;
                Salida += Servidor.Ejecutar("fabio say " + Linea);
            }
            // With Gema moved to (5,5), the same :escupir is expected to give the wording for
            // spitting toward her instead of in her face.
            Poner("gema", 5, 5);
            Rol("fabio").MultiplesColisiones["interaccion"] = 0;
            Salida += Servidor.Ejecutar("fabio say :escupir gema");
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] whisper: Uso del comando - :abrazo %usuario%", Salida);
            Assert.Contains("[fabio] whisper: Uso del comando - :autografo %usuario%", Salida);
            foreach (string Texto in new[] { "se acerca a gema y le da un fuerte abrazo*", "le dio un autografo a gema*", "se inclina hacia gema y le da un pequeño beso en los labios*",
                "le dio una bofetada a gema*", "escupe a gema en el rostro*", "le quita los tenis... los calcetines... y comienza a lamer los pies de gema*",
                "le pega un moco gema en la ropa*", "se acerca a gema y lo patea*", "se acerca a gema y le vomita lo ultimo que comio*",
                "respirando por que gema me estresa*", "comenzo a girar*", "comenzo a saltar*", "escupe hacia gema*" })
            {
                Assert.Contains("[gema] shout fabio: " + Texto, Salida);
            }
            // Only the kiss draws an answer from Gema, which Fabio receives.
            Assert.Contains("[fabio] shout gema: se sonroja por el beso de fabio*", Salida);
        }

        [Fact]
        public void UnBesoNoLeQuitaElArmaALaVista()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Gema holds the weapon under key 1 and wears effect 164; after the kiss and a 2300
            // wait the effect must still be 164.
            Rol("gema").ArmaEquipada = Rol("gema").MisArmas[1];
            Cliente("gema").GetHabbo().Effects().ApplyEffect(164);
            Servidor.Ejecutar(2300, "fabio say :besar gema");
            int Efecto = Cliente("gema").GetHabbo().Effects().CurrentEffect;
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Equal(164, Efecto);
        }

        [Fact]
        public void BloquearImpideInteractuarHastaDesbloquear()
        {
            Servidor.Ejecutar("login fabio", "login gema", "fabio enter 1", "gema enter 1");
            // Fabio's interaccion entry is cleared so the refused hug comes from the block and not
            // from a wait.
            Rol("fabio").MultiplesColisiones["interaccion"] = 0;
            string Salida = Servidor.Ejecutar("gema say :bloquear fabio", "fabio say :abrazo gema");
            // The block is stored as a row from 601 (Gema) to 600 (Fabio).
            string Fila = Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_bloqueados WHERE usuario_id = 601 AND bloqueado_id = 600");
            // Blocking and unblocking use the interaccion_bloquear entry, cleared before each
            // repeat. A second block and a second unblock are both refused, and no rows are left
            // for Gema.
            Rol("gema").MultiplesColisiones["interaccion_bloquear"] = 0;
            Salida += Servidor.Ejecutar("gema say :bloquear fabio", "gema say :desbloquear fabio");
            Rol("gema").MultiplesColisiones["interaccion_bloquear"] = 0;
            Salida += Servidor.Ejecutar("gema say :desbloquear fabio");
            Servidor.Ejecutar("fabio logout", "gema logout");

            Assert.Contains("[fabio] shout gema: se aburrio de fabio y decidio bloquearlo*", Salida);
            Assert.Contains("[fabio] whisper: No puedes interactuar con este usuario.", Salida);
            Assert.Equal("1", Fila);
            Assert.Contains("[gema] whisper: Este usuario ya esta en tu lista de bloqueados.", Salida);
            Assert.Contains("[fabio] shout gema: perdona a fabio y decide desbloquearlo*", Salida);
            Assert.Contains("[gema] whisper: Este usuario no esta en tu lista de bloqueados.", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_bloqueados WHERE usuario_id = 601"));
        }

        [Fact]
        public void LaMedicinaCuraConUnBotiquinDeLaMochila()
        {
            Servidor.Ejecutar("login gema", "gema enter 1");
            Rol Gema = Rol("gema");
            Gema.Vida = 40;
            // Health drops to 40 and all botiquines but one are removed, so the first successful
            // use spends the last kit.
            Gema.EliminarObjeto(ObjetoMochila.Botiquines, Gema.MisObjetos(ObjetoMochila.Botiquines) - 1);
            // No argument and an unknown medicine both show usage lines. Because health ends
            // within 50..89, the kit heals between 10 and 49, and the shout reports Vida - 40.
            string Salida = Servidor.Ejecutar("gema say :medicina", "gema say :medicina jarabe", "gema say :medicina botiquin");
            int Vida = Gema.Vida, Botiquines = Gema.MisObjetos(ObjetoMochila.Botiquines);
            // The entry is cleared under the key as spelled, so the second use is refused for lack
            // of kits and not for time.
            Gema.MultiplesColisiones["usar_meidicna"] = 0;
            Salida += Servidor.Ejecutar("gema say :medicina botiquin", "gema logout");

            Assert.Contains("[gema] whisper: Uso del comando - :medicina %medicina%", Salida);
            Assert.Contains("[gema] whisper: Uso del comando - :medicina %botiquin/energia%", Salida);
            Assert.Contains("[gema] shout gema: usa un botiquin recuperando " + (Vida - 40) + " de salud*", Salida);
            Assert.InRange(Vida, 50, 89);
            Assert.Equal(0, Botiquines);
            Assert.Contains("[gema] whisper: No tienes botiquines entre tus cosas, corre a comprar.", Salida);
        }

        [Fact]
        public void SuicidarseMataYLlevaAlHospitalSinParamedicos()
        {
            // The second :suicidarse must not bring the Relajate whisper, and Hector ends dead in
            // the hospital room. His stored health is set back to 100 after logout so later runs
            // start alive.
            string Salida = Servidor.Ejecutar(1300, "login hector", "hector enter 1", "hector say :suicidarse");
            Salida += Servidor.Ejecutar("hector say :suicidarse");
            bool Muerto = Rol("hector").Muerto;
            int Sala = Cliente("hector").GetHabbo().CurrentRoomId;
            Servidor.Ejecutar("hector logout");
            Servidor.Consulta("UPDATE rol_usuarios SET vida_actual = 100 WHERE id = 602");

            Assert.Contains("[hector] shout hector: decidio que ya no quiere vivir mas y se suicido*", Salida);
            Assert.DoesNotContain("Relajate!", Salida);
            Assert.True(Muerto);
            Assert.Equal(Juego.SalaHospital, Sala);
        }

        [Fact]
        public void ElMeseroSirveEnLaMesaYElClienteCome()
        {
            // Leftover food items (base_item 160 to 164) are removed from room 601 first, so the
            // counts below see only this run's plate.
            Servidor.Consulta("DELETE FROM items WHERE room_id = 601 AND base_item BETWEEN 160 AND 164");
            Servidor.Ejecutar("login hector", "login gema", "hector enter 601", "gema enter 601");
            Rol("hector").Trabajando = true;
            // Hector faces rotation 4 from (3,2) and Gema faces rotation 0 from (3,4), so both
            // face (3,3), the tile where the served pizza is counted.
            Poner("hector", 3, 2, 4);
            Poner("gema", 3, 4, 0);
            Rol("gema").Hambre = 50;
            Cliente("gema").GetHabbo().Credits = 5000;
            // Eating before anything is served is refused. Refresco is not on the menu, so the
            // menu is listed, and pizza is placed as base_item 161.
            string Salida = Servidor.Ejecutar("gema say :comer", "hector say :servir refresco", "hector say :servir pizza");
            string Servida = Servidor.Consulta("SELECT COUNT(*) FROM items WHERE room_id = 601 AND base_item = 161 AND x = 3 AND y = 3");
            // Eating raises Hambre from 50 to 90 and costs 20 (5000 to 4980), and the plate leaves
            // the room.
            Salida += Servidor.Ejecutar("gema say :comer");
            int Hambre = Rol("gema").Hambre, Billetera = Cliente("gema").GetHabbo().Credits;
            Rol("hector").Trabajando = false;
            Servidor.Ejecutar("hector logout", "gema logout");

            Assert.Contains("[gema] whisper: No hay comida en frente de ti.", Salida);
            Assert.Contains("[hector] whisper: Puedes servir: hamburguesa,pizza,taco", Salida);
            Assert.Contains("[gema] shout hector: sirve una rebanada de pizza*", Salida);
            Assert.Equal("1", Servida);
            Assert.Contains("[hector] shout gema: se come una rebanada de pizza*", Salida);
            Assert.Equal(90, Hambre);
            Assert.Equal(4980, Billetera);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM items WHERE room_id = 601 AND base_item = 161"));
        }

        [Fact]
        public void LeerSeDetieneSeCompletaYSeCierraAlSalirDeLaBiblioteca()
        {
            Servidor.Ejecutar("login hector", "hector enter 9");
            Rol Hector = Rol("hector");
            // Stopping while not reading is refused. After :leer, a 1300 wait and a cleared
            // lectura entry, :pararlectura must clear both the Leyendo flag and the lectura timer.
            string Salida = Servidor.Ejecutar("hector say :pararlectura", "hector say :leer");
            Hector.MultiplesColisiones["lectura"] = 0;
            Salida += Servidor.Ejecutar(1300, "hector say :pararlectura");
            bool Parado = !Hector.Leyendo && !Hector.AdmTiempos.TiemposActivos.ContainsKey("lectura");

            int Conocimiento = Hector.Conocimiento;
            Hector.MultiplesColisiones["lectura"] = 0;
            // A new reading forced to finish with Terminar adds exactly one point of Conocimiento.
            Servidor.Ejecutar("hector say :leer");
            Salida += Terminar(Temporizador("hector", "lectura"));

            Hector.MultiplesColisiones["lectura"] = 0;
            // Entering room 1 while reading closes the book and clears Leyendo.
            Salida += Servidor.Ejecutar(1300, "hector say :leer", "hector enter 1");
            bool Leyendo = Hector.Leyendo;
            Servidor.Ejecutar("hector logout");

            Assert.Contains("[hector] whisper: No estas leyendo.", Salida);
            Assert.Contains("[hector] shout hector: comenzo a leer ", Salida);
            Assert.Contains("[hector] shout hector: detuvo su lectura de ", Salida);
            Assert.True(Parado);
            Assert.Contains("[hector] shout hector: completo una nueva lectura*", Salida);
            Assert.Equal(Conocimiento + 1, Hector.Conocimiento);
            Assert.Contains("[hector] shout hector: decidio cerrar su libro dejando de leer*", Salida);
            Assert.False(Leyendo);
        }

        [Fact]
        public void LasPesasEntrenanLaFuerzaHastaElTopeSinVip()
        {
            Servidor.Ejecutar("login gema", "gema enter 14");
            // Gema stands at (2,2) in room 14, where the test expects :pesas to be accepted;
            // strength starts at level 1 with no experience.
            Poner("gema", 2, 2);
            Rol Gema = Rol("gema");
            Gema.FuerzaNivel = 1;
            Gema.FuerzaExperiencia = 0;
            // :entrenar alone shows usage; :pesas starts a session, and Terminar finishes it,
            // giving between 50 and 79 experience.
            string Salida = Servidor.Ejecutar("gema say :entrenar", "gema say :pesas");
            Salida += Terminar(Temporizador("gema", "entrenamiento"));
            int Experiencia = Gema.FuerzaExperiencia;
            Gema.MultiplesColisiones["entrenar"] = 0;
            // At FuerzaNivel 10 without VIP the next session is refused and Entrenando stays
            // false. The level is put back to 1 before logout so the saved level is 1.
            Gema.FuerzaNivel = 10;
            Salida += Servidor.Ejecutar("gema say :pesas");
            bool Entrenando = Gema.Entrenando;
            Gema.FuerzaNivel = 1;
            Servidor.Ejecutar("gema logout");

            Assert.Contains("[gema] whisper: Uso del comando - :entrenar %entrenamiento%", Salida);
            Assert.Contains("[gema] shout gema: comenzo a levantar pesas*", Salida);
            Assert.Contains("[gema] shout gema: completo su sesion de entrenamiento*", Salida);
            Assert.InRange(Experiencia, 50, 79);
            Assert.Contains("[gema] whisper: Ya tienes el nivel maximo de fuerza consigue la membresia VIP para aumentar el nivel maximo.", Salida);
            Assert.False(Entrenando);
        }

        [Fact]
        public void SeCorreOtraVezEnLaCaminadoraTrasUnaSesion()
        {
            Servidor.Ejecutar("login fabio", "fabio enter 14");
            // (5,2) is the treadmill tile. :correr and :entrenar correr start the same session,
            // and once one finishes and the entrenar entry is cleared, a second can start with no
            // Error text.
            Poner("fabio", 5, 2);
            Rol("fabio").DefensaNivel = 1;
            string Salida = Servidor.Ejecutar(700, "fabio say :correr");
            Salida += Terminar(Temporizador("fabio", "entrenamiento"));
            Rol("fabio").MultiplesColisiones["entrenar"] = 0;
            Salida += Servidor.Ejecutar(700, "fabio say :entrenar correr");
            bool Entrenando = Rol("fabio").Entrenando;
            Servidor.Ejecutar("fabio logout");

            Assert.Contains("[fabio] shout fabio: completo su sesion de entrenamiento*", Salida);
            Assert.DoesNotContain("Error", Salida);
            Assert.True(Entrenando);
        }
    }
}
