/*
 * Drives the roleplay server by console: Servidor.Ejecutar runs command lines and returns what the
 * players were sent, one line per packet in the form "[receiver] ...". The tests then check that
 * text, the credits and in-memory Rol state of the players, and rows read back with
 * Servidor.Consulta. Every test starts with Limpiar, either directly or through Preparar, to reset
 * users 700 to 799 and log everyone out, and it ends with Salir. Between those calls, Entrar puts
 * players in rooms and Decir has them say commands. The assertions show that ivan is user 700 and
 * kevin is user 702.
 */
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// Shops and trade between players, the smithy, cars (driving, parking, fines, the petrol
    /// station and the garage) and planes (flying, landing, fighting and the airport).
    /// Ivan buys; Julia sells, works the smithy, the garage and the airport; Kevin is a traffic
    /// officer; Julia2 deals.
    /// </summary>
    public class ComercioTests
    {
        /// <summary>
        /// These are the only names Salir logs out. A session opened under any other name would
        /// stay open into the next test.
        /// </summary>
        private static readonly string[] Jugadores = { "ivan", "julia", "kevin", "julia2" };

        /// <summary>
        /// Callers use this only for players who are logged in. Salir checks Cliente for null
        /// before calling it.
        /// </summary>
        private static Rol Jugador(string Nombre)
        {
            return Cliente(Nombre).GetRoleplay();
        }

        /// <summary>
        /// Logs the players out and takes their belongings, relations and wounds away; they get
        /// money and roles to spend.
        /// </summary>
        private static void Limpiar()
        {
            // Every test reaches this call before any query or login, because each test begins
            // with Limpiar or Preparar.
            Servidor.Iniciar();
            // The logout runs before the resets below. Whatever state the sessions still open from
            // an earlier test write on logout then lands before the rows are reset, not over them.
            Salir();
            // Cars are removed by holder or by owner. A stolen car's row keeps the holder in
            // usuario_id and the owner in propietario_id, as in the row (703, 2, 700) used by the
            // traffic test.
            Servidor.Consulta("DELETE FROM rol_usuarios_autos WHERE usuario_id BETWEEN 700 AND 799 OR propietario_id BETWEEN 700 AND 799");
            Servidor.Consulta("DELETE FROM rol_usuarios_aviones WHERE usuario_id BETWEEN 700 AND 799");
            Servidor.Consulta("DELETE FROM rol_usuarios_armas WHERE usuario_id BETWEEN 700 AND 799");
            Servidor.Consulta("DELETE FROM rol_usuarios_mochila WHERE usuario_id BETWEEN 700 AND 799");
            // This restores full health and clears protection, relationships and mafia membership.
            // The cleared relationship fields are why the church test can read a fresh id_relacion
            // of 702 after the wedding.
            Servidor.Consulta("UPDATE rol_usuarios SET vida_actual = vida_maxima, proteccion = 0, id_relacion = 0, relacion = 0, id_mafia = 0, id_mafia_puesto = 0 WHERE id BETWEEN 700 AND 799");
            // These are the baselines that the money assertions subtract from. The armory sale,
            // for example, gives 100000 - 2500 = 97500, and plane and weapon upgrades take points
            // from 50 (down to 25 and 30).
            Servidor.Consulta("UPDATE users SET credits = 100000, gotw_points = 50 WHERE id BETWEEN 700 AND 799");
        }

        /// <summary>
        /// Logs the players in and puts them in the room; all but Ivan start their shift.
        /// </summary>
        private static void Entrar(int Sala, params string[] Nombres)
        {
            // Each name gets its own login and room entry, in the order given. A player who is
            // already in a room just moves to the new one.
            foreach (string Nombre in Nombres)
            {
                Servidor.Ejecutar("login " + Nombre, Nombre + " enter " + Sala);
                // The shift flag is set directly, not through :trabajar. Tests that need kevin as
                // a customer rather than an officer set it back to false after this call.
                Jugador(Nombre).Trabajando = Nombre != "ivan";
            }
        }

        /// <summary>
        /// Tests that insert rows the login must see call Limpiar and Entrar separately, with the
        /// insert in between, instead of using this method.
        /// </summary>
        private static void Preparar(int Sala, params string[] Nombres)
        {
            Limpiar();
            Entrar(Sala, Nombres);
        }

        /// <summary>
        /// Only players with an open session are touched, so calling this twice, or after a test
        /// that logged someone out, does nothing more.
        /// </summary>
        private static void Salir()
        {
            foreach (string Nombre in Jugadores)
            {
                if (Cliente(Nombre) != null)
                {
                    // The shift ends before the logout, so the logout runs with the player off
                    // duty.
                    Jugador(Nombre).Trabajando = false;
                    Servidor.Ejecutar(Nombre + " logout");
                }
            }
        }

        /// <summary>
        /// Runs one line after the player's cooldowns are cleared.
        /// </summary>
        private static string Decir(string Nombre, string Texto)
        {
            // With the timestamps cleared, commands said back to back within one test are not
            // refused for coming too soon after the last one.
            Jugador(Nombre).MultiplesColisiones.Clear();
            // The returned lines are what every player was sent while the command ran. Tests join
            // them into Salida and search the whole text.
            return Servidor.Ejecutar(Nombre + " say " + Texto);
        }

        /// <summary>
        /// Julia starts her shift with :trabajar instead of through Entrar. That is why the direct
        /// :comprararma is turned down and ivan has to wait for her offer.
        /// </summary>
        [Fact]
        public void UnArmaVendidaSeAceptaYSeEntrega()
        {
            Limpiar();
            Entrar(5, "ivan");
            string Salida = Servidor.Ejecutar("login julia", "julia enter 5", "julia say :trabajar") + Decir("ivan", ":comprararma glock");
            // The laser offer fails and creates no offer; only the glock offer is left for ivan to
            // accept.
            Salida += Decir("ivan", ":aceptar") + Decir("julia", ":venderarma ivan laser") + Decir("julia", ":venderarma ivan glock");
            Salida += Decir("ivan", ":oferta") + Decir("ivan", ":aceptar");

            Assert.Contains("[ivan] whisper: Hay empleados en la Armeria, pidele a alguno que te venda el arma.", Salida);
            Assert.Contains("[ivan] whisper: No tienes ofertas actualmente.", Salida);
            Assert.Contains("[julia] whisper: No se encontro el arma.", Salida);
            Assert.Contains("[ivan] whisper: Recibiste una oferta de glock por $2500 billetes y 0 roles", Salida);
            Assert.Contains("[ivan] whisper: Tienes una oferta de Armas", Salida);
            Assert.Contains("[julia] shout ivan: recibe su glock*", Salida);
            Assert.Equal(97500, Cliente("ivan").GetHabbo().Credits);
            Assert.Equal("glock", Jugador("ivan").ArmaEquipada.Arma);
            // The glock is arma_id 1 here, and accepting the offer leaves exactly one weapon row
            // for user 700.
            Assert.Equal("1", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_armas WHERE usuario_id = 700 AND arma_id = 1"));
            Salir();
        }

        [Fact]
        public void MedicinaDrogaYProteccionSeOfrecenSeAceptanOSeRechazan()
        {
            // Room 12 sells medicine and drugs; room 5 is where the protection is sold later.
            Preparar(12, "ivan", "julia", "julia2");
            string Salida = Decir("julia", ":vendermedicina ivan aspirina") + Decir("julia", ":vendermedicina ivan botiquin") + Decir("ivan", ":aceptar");
            Salida += Decir("julia2", ":venderdroga ivan chocolate") + Decir("julia2", ":venderdroga ivan hongos") + Decir("ivan", ":aceptar");
            // :rechazar drops every pending offer, so the :aceptar that follows finds none and no
            // LSD reaches the backpack.
            Salida += Decir("julia2", ":venderdroga ivan lsd") + Decir("ivan", ":rechazar") + Decir("ivan", ":aceptar");
            Salida += Servidor.Ejecutar("ivan enter 5", "julia enter 5") + Decir("julia", ":venderarma ivan proteccion") + Decir("ivan", ":aceptar");

            Assert.Contains("[julia] whisper: Uso del comando - :vendermedicina %usuario% %botiquin/energizante%", Salida);
            Assert.Contains("[julia2] whisper: Uso del comando - :venderdroga %usuario%", Salida);
            Assert.Contains("[julia] shout ivan: acepto la oferta y compro Botiquines*", Salida);
            Assert.Contains("[julia] shout ivan: acepto la oferta y compro Hongos*", Salida);
            Assert.Contains("[ivan] whisper: Todas las ofertas fueron eliminadas.", Salida);
            Assert.Contains("[ivan] whisper: No tienes ofertas actualmente.", Salida);
            Assert.Contains("[julia] shout ivan: compro una proteccion por $20*", Salida);
            Assert.Equal(1, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Botiquines));
            Assert.Equal(1, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Hongos));
            Assert.Equal(0, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Lsd));
            Assert.Equal(1, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Protecciones));
            // The prices are 20 for the kit, 10 for the mushrooms and 20 for the protection,
            // giving 99950. The kit price matches the "2 botiquines por 40" of the shop test.
            Assert.Equal(100000 - 20 - 10 - 20, Cliente("ivan").GetHabbo().Credits);
            Salir();
        }

        [Fact]
        public void UnAutoYUnAvionVendidosSeEntreganEnSuTienda()
        {
            Preparar(6, "ivan", "julia", "kevin");
            // Kevin is on duty after Entrar, so he is taken off it to act as a buyer.
            Jugador("kevin").Trabajando = false;
            string Salida = Decir("julia", ":venderauto ivan avion") + Decir("julia", ":venderauto ivan sedan") + Decir("ivan", ":aceptar");
            // The shops for cars and planes are in different rooms, so julia and kevin move to
            // room 7 before the plane sale.
            Salida += Servidor.Ejecutar("kevin enter 7", "julia enter 7") + Decir("julia", ":venderavion kevin jumbo") + Decir("julia", ":venderavion kevin avioneta") + Decir("kevin", ":aceptar");

            Assert.Contains("[julia] whisper: No se encontro el auto.", Salida);
            Assert.Contains("[ivan] whisper: Recibiste una oferta de sedan por $15000", Salida);
            Assert.Contains("[julia] shout ivan: recibio su nuevo automovil*", Salida);
            Assert.Equal(85000, Cliente("ivan").GetHabbo().Credits);
            Assert.True(Jugador("ivan").Conduciendo);
            Assert.Equal("sedan", Jugador("ivan").AutoEquipado.Auto);
            Assert.Contains("[julia] whisper: No se encontro el avion.", Salida);
            Assert.Contains("[julia] shout kevin: recibio su nuevo avion*", Salida);
            Assert.True(Jugador("kevin").Volando);
            // The avioneta is avion_id 1, and it is recorded for kevin (user 702).
            Assert.Equal("1", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_aviones WHERE usuario_id = 702 AND avion_id = 1"));
            Salir();
        }

        [Fact]
        public void LasTiendasVendenSinVendedores()
        {
            Limpiar();
            // A car whose id is the rod's does not stop the rod being bought.
            Servidor.Consulta("INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, furni_id) VALUES (700, 3, 700, 103)");
            Entrar(5, "ivan");
            // Two cartridges of 12 bullets give the 24 spare bullets checked below, for $10.
            string Salida = Decir("ivan", ":comprararma") + Decir("ivan", ":comprararma glock") + Decir("ivan", ":comprarmunicion glock 2");
            Salida += Decir("ivan", ":comprarmunicion bate 1") + Decir("ivan", ":comprarproteccion 3");
            Salida += Decir("ivan", ":comprartienda") + Decir("ivan", ":comprartienda cana");
            Salida += Servidor.Ejecutar("ivan enter 12") + Decir("ivan", ":comprarmedicina botiquin 2");

            Assert.Contains("[ivan] whisper: Uso del comando - :comprararma %arma%", Salida);
            Assert.Contains("[ivan] shout ivan: recibe su nueva glock*", Salida);
            Assert.Contains("[ivan] shout ivan: compro 2 cartucho(s) de 12 balas para un glock por $10*", Salida);
            Assert.Contains("[ivan] whisper: Esta arma no necesita balas.", Salida);
            Assert.Contains("[ivan] whisper: Uso del comando - :comprartienda %producto%", Salida);
            Assert.Contains("[ivan] shout ivan: compro una caña de pescar*", Salida);
            Assert.Contains("[ivan] shout ivan: compro 2 botiquines por 40*", Salida);
            Assert.Equal(24, Jugador("ivan").MisArmas[1].BalasInv);
            Assert.True(Jugador("ivan").MisArmas.ContainsKey(3));
            Assert.Equal(3, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Protecciones));
            Assert.Equal(2, Jugador("ivan").MisObjetos(Rol.ObjetoMochila.Botiquines));
            // The costs are glock 2500, ammunition 10, three protections 60, rod 150 and two kits
            // 40, leaving 97240.
            Assert.Equal(100000 - 2500 - 10 - 60 - 150 - 40, Cliente("ivan").GetHabbo().Credits);
            Salir();
        }

        [Fact]
        public void ElAutoSeEstacionaSeMultaSePagaYSeRepara()
        {
            Preparar(6, "ivan");
            // Ivan is driving after the first purchase, so the second one is refused with the
            // request to park first.
            string Salida = Decir("ivan", ":comprarauto sedan") + Decir("ivan", ":comprarauto sedan") + Servidor.Ejecutar("ivan enter 1");
            Entrar(1, "kevin");
            Cliente("ivan").GetRoomUser().X = 7;
            Cliente("ivan").GetRoomUser().Y = 2;
            // The first :estacionarse places the car's item at ivan's tile 7,2 and records room 1
            // there. The second finds him no longer driving.
            Salida += Decir("ivan", ":estacionarse") + Decir("ivan", ":estacionarse");
            Assert.Equal("1 7 2", Servidor.Consulta("SELECT CONCAT(sala_id, ' ', posicion_x, ' ', posicion_y) FROM rol_usuarios_autos WHERE usuario_id = 700"));

            // Kevin is not yet on the car's tile, so this :multa finds no car. The fine only goes
            // through after he moves to 7,2.
            Salida += Decir("kevin", ":multa");
            Cliente("kevin").GetRoomUser().X = 7;
            Cliente("kevin").GetRoomUser().Y = 2;
            Salida += Decir("kevin", ":multa") + Decir("kevin", ":multa");
            // The fine column holds the id of the officer who gave it, 702 for kevin. That id is
            // also why the repeat fine names kevin.
            Assert.Equal("702", Servidor.Consulta("SELECT multa FROM rol_usuarios_autos WHERE usuario_id = 700"));

            // Paying while off the car is refused. After :conducir the fine is paid, and paying
            // again reports that there is no fine. Driving off sets sala_id back to 0.
            Salida += Decir("ivan", ":pagarmulta") + Decir("ivan", ":conducir") + Decir("ivan", ":pagarmulta") + Decir("ivan", ":pagarmulta");
            Assert.Equal("0 0", Servidor.Consulta("SELECT CONCAT(sala_id, ' ', multa) FROM rol_usuarios_autos WHERE usuario_id = 700"));

            Salida += Servidor.Ejecutar("ivan enter 21");
            Entrar(21, "julia");
            Salida += Decir("julia", ":mejorarauto ivan sedan nitro") + Decir("julia", ":mejorarauto ivan sedan turbo") + Decir("julia", ":repararauto ivan sedan");
            Assert.Contains("[julia] whisper: El auto de este usuario no necesita reparacion.", Salida);
            Assert.Equal("sedan", Jugador("ivan").AutoEquipado.Auto);
            // The car is knocked down to 60 so that it needs a repair. The 40 missing points are
            // charged 240.
            Jugador("ivan").AutoEquipado.Estado = 60;
            Salida += Decir("julia", ":repararauto ivan sedan");

            Assert.Contains("[ivan] shout ivan: firma los papeles y recibe su nuevo auto Sedán Familiar*", Salida);
            Assert.Contains("[ivan] whisper: Por favor estacionate antes de realizar una compra.", Salida);
            Assert.Contains("[ivan] item", Salida);
            Assert.Contains("placed at 7,2", Salida);
            Assert.Contains("[ivan] whisper: No estas conduciendo un auto.", Salida);
            Assert.Contains("[kevin] whisper: No se encontro un auto en este lugar.", Salida);
            Assert.Contains("[ivan] whisper: Le han aplicado una multa a tu sedan", Salida);
            Assert.Contains("[kevin] whisper: El auto ya esta multado - Multado por: kevin", Salida);
            Assert.Contains("[ivan] whisper: Debes subirte a tu automovil para pagar la multa.", Salida);
            Assert.Contains("[kevin] shout ivan: pago la multa de su automovil*", Salida);
            Assert.Contains("[ivan] whisper: Tu auto no tiene ninguna multa.", Salida);
            Assert.Contains("[julia] whisper: El automovil 'sedan' no tiene mejoras.", Salida);
            Assert.Contains("[julia] shout ivan: se sube a su Sedán Turbo*", Salida);
            Assert.Contains("[ivan] whisper: julia reparo tu auto y te cobro 240 billetes.", Salida);
            // The costs are sedan 15000, fine 20, turbo 8000 and repair 240.
            Assert.Equal(100000 - 15000 - 20 - 8000 - 240, Cliente("ivan").GetHabbo().Credits);
            Assert.Equal(100, Jugador("ivan").MisAutos[1].Estado);
            Assert.Equal("turbo", Jugador("ivan").MisAutos[1].Mejora);
            Salir();
        }

        [Fact]
        public void ElAutoParqueadoDejaSuCasillaAlSacarloDelGarage()
        {
            Limpiar();
            // The car is in the garage (no room recorded), with 90 litres of fuel. It is inserted
            // before login so ivan owns it.
            Servidor.Consulta("INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, combustible, efecto, furni_id) VALUES (700, 1, 700, 90, 21, 101)");
            Entrar(1, "ivan");
            // Room 1 does not allow driving, so the first :garage fails. Room 6 lets ivan take the
            // car out.
            string Salida = Decir("ivan", ":garage sedan") + Servidor.Ejecutar("ivan enter 6") + Decir("ivan", ":garage sedan") + Decir("ivan", ":conducir");
            Salida += Servidor.Ejecutar("ivan enter 1");
            Cliente("ivan").GetRoomUser().X = 9;
            Cliente("ivan").GetRoomUser().Y = 4;
            // The car is parked on 9,4 in room 1, then taken out again from room 6. The checks
            // below show the parked item and its room are cleared.
            Salida += Decir("ivan", ":estacionarse") + Servidor.Ejecutar("ivan enter 6") + Decir("ivan", ":conducir");

            Assert.Contains("[ivan] whisper: En esta sala no se puede conducir.", Salida);
            Assert.Contains("[ivan] shout ivan: toma las llaves de su Sedán Familiar y lo saca del garage*", Salida);
            Assert.Contains("[ivan] whisper: Tu automovil ahora tiene 90 litros de combustible", Salida);
            Assert.True(Jugador("ivan").Conduciendo);
            // The parked item must be gone both from the loaded room's floor and from the items
            // table.
            Assert.DoesNotContain(PlusEnvironment.GetGame().GetRoomManager().LoadRoom(1).GetRoomItemHandler().GetFloor, Objeto => Objeto.BaseItem == 101 && Objeto.GetX == 9 && Objeto.GetY == 4);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM items WHERE base_item = 101 AND room_id = 1 AND x = 9 AND y = 4"));
            Assert.Equal("0", Servidor.Consulta("SELECT sala_id FROM rol_usuarios_autos WHERE usuario_id = 700"));

            // Parking the cash truck says nothing of not driving.
            Jugador("ivan").CamionValores = true;
            string Camion = Decir("ivan", ":estacionarse");
            Assert.DoesNotContain("No estas conduciendo", Camion);
            Assert.False(Jugador("ivan").CamionValores);

            // The fuel timer :conducir starts burns a litre or two a game minute.
            TiempoRol Gasolina = Jugador("ivan").AdmTiempos.TiemposActivos["gasolina"];
            Gasolina.TiempoCuenta = 59;
            Gasolina.Execute();
            // Starting from 90 litres, this range accepts a burn of either one or two litres.
            Assert.InRange(Jugador("ivan").AutoEquipado.Combustible, 88, 89);

            // The driving flag with no car equipped, and the swat van, end without saving a car.
            Jugador("ivan").AutoEquipado = null;
            Jugador("ivan").Patrulla = true;
            // Capturar collects what a direct call prints, the way Ejecutar does for a said
            // command, because Estacionar is called here without a chat line.
            Salida = Capturar(() => Juego.Estacionar(Cliente("ivan"), Cliente("ivan").GetRoomUser(), Cliente("ivan").GetHabbo().CurrentRoom, "swat"));
            Salida += Capturar(() => Juego.Estacionar(Cliente("ivan"), Cliente("ivan").GetRoomUser(), Cliente("ivan").GetHabbo().CurrentRoom));
            Assert.False(Jugador("ivan").Patrulla);
            Assert.Contains("[ivan] whisper: No estas conduciendo.", Salida);
            Salir();
        }

        [Fact]
        public void LaGasolinaLlenaElTanqueHastaCien()
        {
            Limpiar();
            Servidor.Consulta("INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, combustible, furni_id) VALUES (700, 1, 700, 80, 101)");
            Entrar(13, "ivan");
            // Ivan has not yet taken the car out, so this first refill is refused.
            string Salida = Decir("ivan", ":gasolina 10");
            // Garage is set by hand before :conducir, so that the car comes out in room 13.
            Jugador("ivan").Garage = 1;
            Salida += Decir("ivan", ":conducir") + Decir("ivan", ":gasolina 0") + Decir("ivan", ":gasolina 10");
            Cliente("ivan").GetRoomUser().X = 5;
            Cliente("ivan").GetRoomUser().Y = 4;
            // The two accepted refills of 10 litres are charged $40 and $20, 60 in all. The tank
            // ends at 80 + 10 + 10 = 100.
            Salida += Decir("ivan", ":gasolina 11") + Decir("ivan", ":gasolina 10");

            Assert.Contains("[ivan] whisper: Debes estar en tu automovil antes de recargarle gasolina.", Salida);
            Assert.Contains("[ivan] whisper: Ingresa una cantidad valida.", Salida);
            Assert.Contains("[ivan] shout ivan: le puso 10 litros de combustible a su Sedán Familiar por $40 billetes*", Salida);
            Assert.Contains("[ivan] whisper: Tu auto tiene tanque lleno.", Salida);
            Assert.Contains("[ivan] shout ivan: le puso 10 litros de combustible a su Sedán Familiar por $20 billetes*", Salida);
            Assert.Equal(100, Jugador("ivan").AutoEquipado.Combustible);
            Assert.Equal(100000 - 60, Cliente("ivan").GetHabbo().Credits);
            Salir();
        }

        [Fact]
        public void TransitoQuitaLaMultaYDevuelveElAutoRobado()
        {
            Preparar(1, "ivan", "kevin");
            // The first row is owner 700's car held by user 703, so it counts as stolen. The
            // second is user 701's own car, fined by 702.
            Servidor.Consulta("INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, sala_id, posicion_x, posicion_y, furni_id, multa) VALUES (703, 2, 700, 1, 4, 9, 102, 0), (701, 3, 701, 1, 6, 9, 103, 702)");
            Cliente("kevin").GetRoomUser().X = 6;
            Cliente("kevin").GetRoomUser().Y = 9;
            // The car on 6,9 is held by its owner, so it is not returned. Its fine is removed
            // once, and the second :quitarmulta finds none.
            string Salida = Decir("kevin", ":devolverauto") + Decir("kevin", ":quitarmulta") + Decir("kevin", ":quitarmulta");
            Cliente("kevin").GetRoomUser().X = 4;
            // Moving to 4,9 reaches the stolen car. It goes back to ivan, its usuario_id becomes
            // 700, and the second attempt no longer applies.
            Salida += Decir("kevin", ":devolverauto") + Decir("kevin", ":devolverauto");

            Assert.Contains("[kevin] whisper: El auto no esta robado.", Salida);
            Assert.Contains("[kevin] shout kevin: le retiro la multar a este automovil*", Salida);
            Assert.Contains("[kevin] whisper: El auto no esta multado.", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT multa FROM rol_usuarios_autos WHERE usuario_id = 701"));
            Assert.Contains("[ivan] shout kevin: devolvio el auto robado a su propietario original*", Salida);
            Assert.Equal("deportivo", Jugador("ivan").MisAutos[2].Auto);
            Assert.Equal("700", Servidor.Consulta("SELECT usuario_id FROM rol_usuarios_autos WHERE auto_id = 2 AND propietario_id = 700"));
            Salir();
        }

        [Fact]
        public void ElAvionAterrizaEnSuCasillaYVuelveADespegar()
        {
            Preparar(7, "ivan");
            // The plane costs 250000, so the 100000 from Limpiar would not be enough.
            Cliente("ivan").GetHabbo().Credits = 300000;
            // :aterrizar before any flight is refused. The caza is bought and ivan starts flying,
            // and buying ammunition while in the air is refused.
            string Salida = Decir("ivan", ":aterrizar") + Decir("ivan", ":compraravion caza") + Decir("ivan", ":comprararmamento caza balas 20");
            Cliente("ivan").GetRoomUser().X = 8;
            Cliente("ivan").GetRoomUser().Y = 3;
            // Landing on 8,3 parks the plane there. Bombs are refused for this model, and 20
            // bullets cost $40.
            Salida += Decir("ivan", ":saterrizar") + Decir("ivan", ":comprararmamento caza bombas 5") + Decir("ivan", ":comprararmamento caza balas 20");
            // Taking off and landing again on the same tile must not count the plane's own parked
            // item as a plane already there.
            Salida += Decir("ivan", ":svolar") + Decir("ivan", ":saterrizar");
            Assert.Equal("7 8 3", Servidor.Consulta("SELECT CONCAT(sala_id, ' ', pos_x, ' ', pos_y) FROM rol_usuarios_aviones WHERE usuario_id = 700"));

            // Jumbo is not ivan's plane. Taking the caza out of the hangar clears its item on 8,3
            // and sets sala_id back to 0.
            Salida += Decir("ivan", ":hangar jumbo") + Decir("ivan", ":hangar caza") + Decir("ivan", ":volar") + Decir("ivan", ":aterrizar");
            Assert.DoesNotContain(PlusEnvironment.GetGame().GetRoomManager().LoadRoom(7).GetRoomItemHandler().GetFloor, Objeto => Objeto.BaseItem == 112 && Objeto.GetX == 8 && Objeto.GetY == 3);
            Assert.Equal("0", Servidor.Consulta("SELECT sala_id FROM rol_usuarios_aviones WHERE usuario_id = 700"));
            // A weapon in hand stops :volar. Once it is put away, the next :volar succeeds.
            Jugador("ivan").ArmaEquipada = new RolArmas(1, 0, 0, 0, 0, "", "", 0, 0);
            Salida += Decir("ivan", ":volar");
            Jugador("ivan").ArmaEquipada = null;
            Salida += Decir("ivan", ":volar");

            Assert.Contains("[ivan] whisper: No estas volando.", Salida);
            Assert.Contains("[ivan] shout ivan: firma los papeles y recibe su nuevo avion caza*", Salida);
            Assert.Contains("[ivan] whisper: Por favor baja de tu avion antes de realizar una compra.", Salida);
            Assert.Contains("placed at 8,3", Salida);
            Assert.Contains("[ivan] whisper: Este avion no tiene deposito para bombas.", Salida);
            Assert.Contains("[ivan] shout ivan: compro 20 bala(s) para caza por $40*", Salida);
            Assert.DoesNotContain("Ya hay un avion estacionado aqui.", Salida);
            Assert.Contains("[ivan] whisper: No tienes este avion.", Salida);
            Assert.Contains("[ivan] shout ivan: toma las llaves de su caza y lo saca del hangar*", Salida);
            Assert.Contains("[ivan] shout ivan: aterrizo y estaciono su caza*", Salida);
            Assert.Contains("[ivan] whisper: Retira tu arma antes.", Salida);
            Assert.True(Jugador("ivan").Volando);
            Assert.Equal(20, Jugador("ivan").AvionEquipado.Balas);
            // Only the plane (250000) and the bullets (40) are charged, which leaves 49960.
            Assert.Equal(300000 - 250000 - 40, Cliente("ivan").GetHabbo().Credits);
            Salir();
        }

        [Fact]
        public void LosAvionesSeDisparanSeReparanYSeMejoran()
        {
            Limpiar();
            // Ivan's caza (avion_id 2) has 8 bullets; kevin's avioneta (avion_id 1) has none.
            Servidor.Consulta("INSERT INTO rol_usuarios_aviones (usuario_id, avion_id, balas, efecto, furni) VALUES (700, 2, 8, 32, 112), (702, 1, 0, 31, 111)");
            Entrar(7, "ivan", "kevin", "julia");
            Jugador("kevin").Trabajando = false;
            string Salida = Decir("ivan", ":hangar caza") + Decir("ivan", ":volar") + Decir("kevin", ":hangar avioneta") + Decir("kevin", ":volar");
            Salida += Decir("ivan", ":aviondisparar kevin") + Decir("ivan", ":ataqueavion bombas") + Decir("ivan", ":ataqueavion metralletas");
            // The first shot uses all 8 bullets, so the second reports that they are gone.
            Salida += Decir("ivan", ":aviondisparar kevin") + Decir("ivan", ":aviondisparar kevin");
            int Estado = Jugador("kevin").MisAviones[1].Estado;
            // Kevin's plane starts at 100, so this range allows 8 to 48 points of damage from one
            // burst.
            Assert.InRange(Estado, 52, 92);
            Assert.Equal(0, Jugador("ivan").AvionEquipado.Balas);

            // The repair is refused while kevin is flying and goes through after he lands. It is
            // charged twice the missing points.
            Salida += Decir("julia", ":repararavion kevin avioneta") + Decir("kevin", ":aterrizar") + Decir("julia", ":repararavion kevin avioneta");
            Salida += Decir("julia", ":mejoraravion kevin avioneta camuflaje") + Decir("julia", ":mejoraravion ivan caza camuflaje");

            Assert.Contains("[ivan] whisper: No tienes ningun ataque seleccionado.", Salida);
            Assert.Contains("[ivan] whisper: Tu avión no tiene compuerta para bombas.", Salida);
            Assert.Contains("[ivan] whisper: Tienes 8 balas disponibles.", Salida);
            Assert.Contains("[kevin] shout ivan: disparo las metralletas de su avion contra kevin causando de", Salida);
            Assert.Contains("[ivan] whisper: Se te terminaron las balas de las metralletas.", Salida);
            Assert.Contains("[julia] whisper: El usuario no debe estar volando ningun avion.", Salida);
            Assert.Contains("[kevin] whisper: julia reparo tu avion y te cobro " + (100 - Estado) * 2 + " billetes.", Salida);
            Assert.Equal(100, Jugador("kevin").MisAviones[1].Estado);
            Assert.Contains("[julia] whisper: kevin debe estar en de su avion para realizar una mejora.", Salida);
            Assert.Contains("[ivan] shout ivan: se sube a su Caza Camuflado*", Salida);
            Assert.Equal("camuflaje", Jugador("ivan").AvionEquipado.Mejora);
            // The camouflage upgrade on ivan's caza takes 25 of his 50 points.
            Assert.Equal(25, Cliente("ivan").GetHabbo().GOTWPoints);
            Salir();
        }

        [Fact]
        public void LasBombasRespetanAlAgenteEnServicioYElMuertoEsperaLaAmbulancia()
        {
            Limpiar();
            Servidor.Consulta("INSERT INTO rol_usuarios_aviones (usuario_id, avion_id, bombas, efecto, furni) VALUES (700, 3, 8, 33, 113)");
            Entrar(7, "ivan", "kevin", "julia");
            Decir("ivan", ":hangar bombardero");
            Decir("ivan", ":volar");
            Decir("ivan", ":ataqueavion bombas");
            // Kevin is on duty from Entrar, and the bomb leaves no bomb text at all in the output.
            string EnServicio = Decir("ivan", ":aviondisparar kevin");
            Assert.DoesNotContain("bomba", EnServicio);

            Jugador("kevin").Trabajando = false;
            Jugador("kevin").Vida = 3;
            // Julia is added to the static paramedic list only for this shot. The finally block
            // takes her out again even if the command throws, so the list is clean for other
            // tests.
            Juego.EmpParamedico.Add(Cliente("julia"));
            string Muerto;
            try
            {
                Muerto = Decir("ivan", ":aviondisparar kevin");
            }
            finally
            {
                Juego.EmpParamedico.Remove(Cliente("julia"));
            }

            Assert.Contains("[kevin] shout ivan: disparo una bomba en contra de kevin", Muerto);
            Assert.Contains("matandolo*", Muerto);
            // With 3 health kevin dies. He is frozen in place and an "ambulancia" timer starts,
            // because a paramedic is on the list.
            Assert.True(Jugador("kevin").Muerto);
            Assert.True(Cliente("kevin").GetRoomUser().Frozen);
            Assert.True(Jugador("kevin").AdmTiempos.TiemposActivos.ContainsKey("ambulancia"));
            Salir();
        }

        [Fact]
        public void CadaBombaGritaSoloSuPropioDisparo()
        {
            Limpiar();
            Servidor.Consulta("INSERT INTO rol_usuarios_aviones (usuario_id, avion_id, bombas, efecto, furni) VALUES (700, 3, 8, 33, 113)");
            Entrar(7, "ivan", "kevin");
            Jugador("kevin").Trabajando = false;
            // With 200 protection, kevin survives all 8 bombs, so one :aviondisparar produces a
            // run of shots.
            Jugador("kevin").Proteccion = 200;
            string Salida = Decir("ivan", ":hangar bombardero") + Decir("ivan", ":volar") + Decir("ivan", ":ataqueavion bombas") + Decir("ivan", ":aviondisparar kevin");

            // Only the lines kevin received from ivan's bomb shouts are kept, one array entry per
            // packet.
            string[] Gritos = Array.FindAll(Salida.Split('\n'), Linea => Linea.StartsWith("[kevin] shout ivan: disparo una bomba"));
            Assert.Equal(4, Gritos.Length);
            // Splitting on the phrase gives two parts only when a line contains it exactly once. A
            // shout that repeated earlier shots would fail this check.
            Assert.All(Gritos, Grito => Assert.Equal(2, Grito.Split("disparo una bomba").Length));
            Salir();
        }

        [Fact]
        public void LaHerreriaPintaYMejoraElArmaEnLaMano()
        {
            Limpiar();
            Servidor.Consulta("INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, efecto, imagen, recarga) VALUES (700, 1, 12, 164, 'glock.png', 3)");
            Entrar(16, "ivan", "julia");
            // The glock is not yet in ivan's hand, so the smithy cannot find it.
            string Salida = Decir("julia", ":colorarma ivan glock dorada");
            Jugador("ivan").ArmaEquipada = Jugador("ivan").MisArmas[1];
            // Color and upgrade codes are checked against the command. A magazine code given to
            // :colorarma is refused, and so is a color code given to :mejorararma.
            Salida += Decir("julia", ":colorarma ivan glock cargador") + Decir("julia", ":mejorararma ivan glock dorada");
            Salida += Decir("julia", ":colorarma ivan glock dorada") + Decir("julia", ":mejorararma ivan glock cargador");

            Assert.Contains("[julia] whisper: El arma 'glock' no fue encontrada.", Salida);
            Assert.Contains("[julia] whisper: El código ingresado peretenece a una mejora, no a un color o diseño.", Salida);
            Assert.Contains("[ivan] shout ivan: equipa su nueva Glock Dorada*", Salida);
            Assert.Contains("[julia] whisper: El código ingresado peretenece a un color o diseño, no a una mejora.", Salida);
            Assert.Contains("[ivan] whisper: Tu arma ahora tiene la capacidad de 6 bala(s) más.", Salida);
            // The gold finish changes the effect from 164 to 172. The magazine upgrade sets
            // TipoCartucho to 6, the six extra bullets reported.
            Assert.Equal(172, Jugador("ivan").ArmaEquipada.Efecto);
            Assert.Equal(6, Jugador("ivan").ArmaEquipada.TipoCartucho);
            // The two jobs take 13000 credits and 20 points in all.
            Assert.Equal(100000 - 10000 - 3000, Cliente("ivan").GetHabbo().Credits);
            Assert.Equal(30, Cliente("ivan").GetHabbo().GOTWPoints);
            Assert.Equal("cargador", Servidor.Consulta("SELECT mejora FROM rol_usuarios_armas WHERE usuario_id = 700"));
            Salir();
        }

        [Fact]
        public void AceptarCasaEnLaIglesia()
        {
            Preparar(17, "ivan", "kevin");
            string Salida = Decir("kevin", ":relacion matrimonio ivan") + Decir("ivan", ":aceptar");
            // Both relationship types are read before Salir, since Jugador needs an open session.
            // 2 and 2 make 22.
            int Tipo = Jugador("ivan").TipoRelacion * 10 + Jugador("kevin").TipoRelacion;
            Salir();

            Assert.Contains("[kevin] shout ivan: acepto y ahora es espos@ de kevin*", Salida);
            Assert.Equal(22, Tipo);
            // The row is read after the logout and holds kevin's id with type 2.
            Assert.Equal("702 2", Servidor.Consulta("SELECT CONCAT(id_relacion, ' ', relacion) FROM rol_usuarios WHERE id = 700"));
        }
    }
}
