/*
 * Plays the Prototipo level through the same command lines. Time moves only through esperar,
 * contacts come from tocar and messages from enviar, so every timing asserted here is in simulated
 * seconds. The field a holds the UI returned at setup, which outlives level loads. The helpers
 * find the player by tag, the wave on the main camera and objects by exact name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NivelTests
{
	readonly AdministradorJuego a;

	/// <summary>
	/// This runs per test; tests that call Entrar or Preparar again start over with fresh state.
	/// </summary>
	public NivelTests() { a = Entrar(440); }

	// Born on 15 March (Pisces), started, and 0.5 s later in the level Prototipo.
	static AdministradorJuego Entrar(float tono)
	{
		// The 0.5 s wait matches the load timing checked below: the scene is still "menu" at 0.3 s
		// and "Prototipo" by 0.5 s.
		Programa.Preparar(tono);
		Ejecutar("ActualizarDia 15", "ActualizarMes 3", "ActualizarSigno", "IniciarJuego", "esperar 0.5");
		return Programa.Ui();
	}

	static void Ejecutar(params string[] lineas) { MenuTests.Ejecutar(lineas); }
	static GameObject Jugador() { return GameObject.FindGameObjectWithTag("Jugador"); }
	static COntroladorOnda Onda() { return Camera.main.GetComponent<COntroladorOnda>(); }
	/// <summary>
	/// Unity names instantiated copies with a "(Clone)" suffix, and the match is exact, so the name
	/// must include it.
	/// </summary>
	static int Cuantos(string nombre) { return Anfitrion.Escena.Count(g => g.name == nombre); }

	[Fact]
	public void IniciarJuegoCargaPrototipoConPantallaDeListoYLaSkinDelSigno()
	{
		Programa.Preparar(440);
		AdministradorJuego ui = Programa.Ui();
		// No wait follows here, so the loading screen can still be seen.
		Ejecutar("ActualizarDia 15", "ActualizarMes 3", "ActualizarSigno", "IniciarJuego");
		Assert.False(ui.titulo.activeSelf);
		Assert.True(ui.pantallaCargar.activeSelf);
		Ejecutar("esperar 0.3");
		Assert.Equal("menu", Application.loadedLevelName);
		Ejecutar("esperar 0.2");
		Assert.Equal("Prototipo", Application.loadedLevelName);
		Assert.Same(ui, Programa.Ui());
		Assert.True(ui.pantallaListo.activeSelf);
		Assert.False(ui.pantallaCargar.activeSelf);
		// 15 March lies between (2, 19) and (3, 20) in the menu theory, both of which give 1, so
		// the player gets skin1.
		Assert.Equal("skin1", Jugador().GetComponent<SpriteRenderer>().sprite.name);
		Ejecutar("esperar 0.2");
		Assert.False(ui.pantallaListo.activeSelf);
	}

	[Fact]
	public void ElJugadorCaminaYSalta()
	{
		Ejecutar("Avanzar -1", "Saltar");
		// An input of -1 gives a horizontal speed of -4, and the jump sets the vertical speed to
		// 8.
		Assert.Equal(new Vector2(-4, 8), Jugador().rigidbody2D.velocity);
	}

	[Fact]
	public void LaOndaSigueLaMusicaYLasFlechas()
	{
		Ejecutar("esperar 3");
		COntroladorOnda onda = Onda();
		Assert.Equal(24, onda.cubos.Length);
		// Only the cubes at positions 0, 4, 8, 12, 16 and 20 carry a Plataforma, six of the 24.
		Assert.All(onda.cubos.Select((c, i) => (c.GetComponent<Plataforma>() != null) == (i % 4 == 0)), Assert.True);
		Assert.Equal(0.97f, onda.cubos[4].GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(onda.cubos[23].transform.position.x, onda.estrellita.transform.position.x);
		// Up 5 gives 5.5, and then down 10 gives 4.5. That fits a linear step of 0.1 per unit
		// starting from 5.
		Ejecutar("tecla UpArrow 5");
		Assert.Equal(5.5f, onda.amplitudeY, 3);
		Ejecutar("tecla DownArrow 10");
		Assert.Equal(4.5f, onda.amplitudeY, 3);
		Ejecutar("enviar Camara Morir");
		Assert.Equal(0.1f, onda.audio.pitch);
	}

	[Theory]
	[InlineData(440, 9)]
	[InlineData(262, 0)]
	public void LaClaseDeAlturaMasFuerteEsLaDelTono(float tono, int indice)
	{
		Entrar(tono);
		Ejecutar("esperar 3");
		// 440 Hz is A, pitch class 9 counting from C as 0. 262 Hz is about middle C, class 0.
		Assert.Equal(indice, Onda().indiceMayor);
	}

	[Fact]
	public void CadaPlataformaDaUnPuntoYElTextoSeRellenaConCeros()
	{
		// Touching the same platform twice scores only once, giving "001". Scores are padded to
		// three digits, as 11→"012" and 99→"100" show.
		Ejecutar("tocar Jugador Plataforma(Clone)", "tocar Jugador Plataforma(Clone)");
		Assert.Equal("001", a.puntosTexto.text);
		a.puntos = 11;
		Ejecutar("tocar Jugador Plataforma(Clone)#1");
		Assert.Equal("012", a.puntosTexto.text);
		a.puntos = 99;
		Ejecutar("tocar Jugador Plataforma(Clone)#2");
		Assert.Equal("100", a.puntosTexto.text);
	}

	[Fact]
	public void LaEtiquetaDePuntosApareceConSuTextoEnLaPosicion()
	{
		Ejecutar("enviar PoolPuntos CrearPuntos 12", "enviar PoolPuntos Posicion 3,4");
		GameObject etiqueta = Programa.Buscar("Etiqueta");
		Assert.Equal(new Vector2(3, 4), (Vector2)etiqueta.transform.position);
		Assert.Equal("12", etiqueta.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void LasEtiquetasSeUsanTodasAntesDeVolverALaPrimera()
	{
		PoolPuntos pool = Programa.Buscar("PoolPuntos").GetComponent<PoolPuntos>();
		// After five placements the fifth label is active and indice has wrapped to 0, so the next
		// placement reuses the first label.
		Ejecutar(Enumerable.Repeat("enviar PoolPuntos Posicion 1,1", 5).ToArray());
		Assert.True(pool.puntos[4].activeSelf);
		Assert.Equal(0, pool.indice);
	}

	[Fact]
	public void ElPowerUpFlotaYAlTocarloDaElEfectoYElTiempo()
	{
		GameObject power = Programa.Buscar("PowerUp");
		PowerUp p = power.GetComponent<PowerUp>();
		Assert.InRange(p.tipoPOwerUp, 0, 2);
		Assert.Same(p.spriteP[p.tipoPOwerUp], power.GetComponent<SpriteRenderer>().sprite);
		float y = power.transform.position.y;
		Ejecutar("esperar 0.1");
		Assert.NotEqual(y, power.transform.position.y);
		// Touching the power-up removes it, attaches an explosion to the player and sets the text.
		// After 5 s both are cleared.
		Ejecutar("tocar Jugador PowerUp");
		Assert.Null(Programa.Buscar("PowerUp"));
		Assert.Same(Jugador().transform, Programa.Buscar("Explosion(Clone)").transform.parent);
		Assert.Equal("Power Up: -3", a.powerUpDuracionTexto.text);
		Ejecutar("esperar 5");
		Assert.Null(Programa.Buscar("Explosion(Clone)"));
		Assert.Equal("", a.powerUpDuracionTexto.text);
	}

	[Fact]
	public void ElEnemigoDisparaAlJugadorUnaVezPorEspera()
	{
		Ejecutar("esperar 5");
		GameObject disparo = Programa.Buscar("Proyectil(Clone)");
		Vector2 velocidad = disparo.rigidbody2D.velocity;
		Assert.Equal(6, velocidad.magnitude, 3);
		// eulerAngles.z lies in [0, 360), so the angle from Atan2 is shifted into that range. For
		// example, a velocity of (-3, -5.196) gives -120°, which becomes 240°.
		Assert.Equal((Mathf.Atan2(velocidad.y, velocidad.x) * Mathf.Rad2Deg + 360) % 360, disparo.transform.eulerAngles.z, 2);
		Ejecutar("esperar 0.5");
		// A further 0.5 s adds no second shot.
		Assert.Equal(1, Cuantos("Proyectil(Clone)"));
	}

	[Fact]
	public void ElEnemigoEsperaCincoSegundosYSoloDisparaDeCerca()
	{
		// No shot appears by 4.5 s. With the player at x = 30 there is still none at 6.5 s, but
		// moving back fires within 0.1 s, so only distance was holding it back.
		Ejecutar("esperar 4.5");
		Assert.Equal(0, Cuantos("Proyectil(Clone)"));
		Jugador().transform.position = new Vector3(30, 0, 0);
		Ejecutar("esperar 2");
		Assert.Equal(0, Cuantos("Proyectil(Clone)"));
		Jugador().transform.position = new Vector3(0, 0, 0);
		Ejecutar("esperar 0.1");
		Assert.Equal(1, Cuantos("Proyectil(Clone)"));
	}

	[Fact]
	public void ElProyectilEmpujaAlJugadorUnaVezYSeVa()
	{
		Ejecutar("esperar 5");
		GameObject disparo = Programa.Buscar("Proyectil(Clone)");
		Ejecutar("tocar Proyectil(Clone) Jugador", "tocar Proyectil(Clone) Jugador");
		// The player gets 1.1 times the shot's horizontal speed and no vertical speed. The
		// collider is then disabled, so the second touch adds nothing.
		Assert.Equal(new Vector2(disparo.rigidbody2D.velocity.x * 1.1f, 0), Jugador().rigidbody2D.velocity);
		Assert.False(disparo.GetComponent<Collider2D>().enabled);
		Ejecutar("esperar 2");
		Assert.DoesNotContain(disparo, Anfitrion.Escena);
	}

	[Fact]
	public void UnProyectilContraOtroObjetivoLoEmpujaYNoTocaOtrasEtiquetas()
	{
		Ejecutar("esperar 5");
		GameObject disparo = Programa.Buscar("Proyectil(Clone)"), enemigo = Programa.Buscar("PlataformaEnemigo(Clone)");
		// A contact with a tag other than objetivo leaves the collider on and gives the platform
		// no rigidbody.
		Ejecutar("tocar Proyectil(Clone) Plataforma(Clone)");
		Assert.True(disparo.GetComponent<Collider2D>().enabled);
		Assert.Null(Programa.Buscar("Plataforma(Clone)").rigidbody2D);
		disparo.GetComponent<Proyectil>().objetivo = "Enemigo";
		Vector2 v = disparo.rigidbody2D.velocity * 1.122f;
		Ejecutar("tocar Proyectil(Clone) PlataformaEnemigo(Clone)");
		// An enemy target is pushed at 1.122 times the shot's velocity.
		Assert.Equal(v.x, enemigo.rigidbody2D.velocity.x, 3);
		Assert.Equal(v.y, enemigo.rigidbody2D.velocity.y, 3);
	}

	[Fact]
	public void ElEnemigoHeridoSangraDejaDeDispararYSeVa()
	{
		Ejecutar("esperar 5", "enviar PlataformaEnemigo(Clone) AplicaDaño 1");
		Assert.True(Programa.Buscar("Sangre") != null);
		Assert.True(Cuantos("Gota") > 0);
		Ejecutar("esperar 3");
		// Three seconds after the damage there is still only the first shot. The enemy is gone 5.1
		// s after being hit.
		Assert.Equal(1, Cuantos("Proyectil(Clone)"));
		Ejecutar("esperar 2.1");
		Assert.Null(Programa.Buscar("PlataformaEnemigo(Clone)"));
	}

	[Fact]
	public void TirarSangreSueltaLasGotasEnElObjeto()
	{
		Ejecutar("esperar 5", "enviar PlataformaEnemigo(Clone) AplicaDaño 1", "esperar 0.5");
		int antes = Cuantos("Gota");
		Vector2 sangre = Programa.Buscar("Sangre").transform.position;
		Ejecutar("enviar Sangre TirarSangre 2");
		var gotas = Anfitrion.Escena.Where(g => g.name == "Gota").ToList();
		Assert.Equal(antes + 2, gotas.Count);
		// The two new drops are unparented, and the last one lands 1 to 4 units from Sangre.
		Assert.All(gotas, g => Assert.Null(g.transform.parent));
		Assert.InRange(Vector2.Distance(gotas.Last().transform.position, sangre), 1, 4);
	}

	[Fact]
	public void LaEstrellaGanaYSiguienteLlevaANivel1YLuegoALasGracias()
	{
		Ejecutar("Avanzar 1", "tocar Jugador Estrella", "Saltar");
		Assert.True(a.pantallaGanar.activeSelf);
		// After a win, neither Avanzar nor Saltar moves the player.
		Assert.Equal(Vector2.zero, Jugador().rigidbody2D.velocity);
		Ejecutar("Siguiente", "esperar 0.5");
		Assert.Equal("Nivel1", Application.loadedLevelName);
		// From Nivel1, the next step shows the thanks screen instead of loading another level.
		Ejecutar("tocar Jugador Estrella", "Siguiente", "esperar 0.5");
		Assert.True(a.gracias.activeSelf);
		Assert.Equal("Nivel1", Application.loadedLevelName);
	}

	[Fact]
	public void MorirMuestraElHoroscopoYReiniciarVuelveACargar()
	{
		GameObject jugador = Jugador();
		// The platform point is wiped by Morir, leaving "000". The horoscope names Pisces, the
		// sign for 15 March.
		Ejecutar("tocar Jugador Plataforma(Clone)", "enviar UI Morir", "enviar Camara Morir");
		Assert.Equal("000", a.puntosTexto.text);
		Assert.True(a.pantallaPerder.activeSelf);
		Assert.StartsWith("Horoscope:\n Pisces:", a.horoscopoTexdto.text);
		Assert.Equal(0.1f, Onda().audio.pitch);
		Ejecutar("Reiniciar", "esperar 0.1");
		Assert.Equal("Prototipo", Application.loadedLevelName);
		// Reiniciar reloads Prototipo with a new player and hides the lose screen.
		Assert.NotSame(jugador, Jugador());
		Assert.False(a.pantallaPerder.activeSelf);
	}
}
