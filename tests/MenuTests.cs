/*
 * Drives the start menu through text commands sent to Programa.Ejecutar, then checks the UI that
 * Programa.Ui returns. Commands run strictly in order, so each assertion sees the state that all
 * earlier commands left behind.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one.
	/// </summary>
	public MenuTests() { Programa.Preparar(440); }

	/// <summary>
	/// NivelTests reuses this, so both classes send their commands the same way.
	/// </summary>
	internal static void Ejecutar(params string[] lineas)
	{
		foreach (var linea in lineas) Programa.Ejecutar(linea);
	}

	[Fact]
	public void LaFechaAbreUnSoloMenuYMuestraOKConDiaYMes()
	{
		AdministradorJuego a = Programa.Ui();
		// While the day menu is open, AbrirMes leaves the month menu closed.
		Ejecutar("AbrirDia", "AbrirMes");
		Assert.True(a.menuDias.activeSelf);
		Assert.False(a.menuMeses.activeSelf);
		// Picking a day closes its menu, but OK stays hidden until a month is also chosen.
		Ejecutar("ActualizarDia 15", "AbrirMes");
		Assert.Equal("15", a.diaTexto.text);
		Assert.False(a.botonOKfecha.activeSelf);
		// AbrirDia has no effect while the month menu is open; once both values are set, OK
		// appears.
		Ejecutar("AbrirDia", "ActualizarMes 3");
		Assert.False(a.menuDias.activeSelf);
		Assert.Equal("MARCH", a.mesTexto.text);
		Assert.True(a.botonOKfecha.activeSelf);
	}

	[Fact]
	public void ElSignoSeQuedaYLosOtrosOnceCaenGrisesConEstrella()
	{
		AdministradorJuego a = Programa.Ui();
		// 25 December maps to index 11, matching the theory's row (12, 22, 11).
		Ejecutar("ActualizarDia 25", "ActualizarMes 12", "ActualizarSigno");
		Assert.Equal(11, a.signo);
		Assert.False(a.pantallaSigno.activeSelf);
		Assert.True(a.trueno.activeSelf);
		var caen = a.signos.Where(s => s.rigidbody2D != null).ToList();
		Assert.Equal(11, caen.Count);
		Assert.Null(a.signos[11].rigidbody2D);
		Assert.All(caen, s => Assert.Equal(0.4f, s.GetComponent<Image>().color.r));
		Assert.All(caen, s => Assert.InRange(s.rigidbody2D.gravityScale, 3, 9));
		Assert.Contains(caen, s => s.rigidbody2D.velocity.magnitude > 0);
		Assert.Equal(11, Anfitrion.Escena.Count(g => g.name == "estrellaUI(Clone)" && g.transform.parent == a.transform));
		// The kept icon has no rigidbody, yet it still moves sideways during one simulated second.
		Vector3 antes = a.signos[11].transform.localPosition;
		Ejecutar("esperar 1");
		Assert.NotEqual(antes.x, a.signos[11].transform.localPosition.x);
	}

	/// <summary>
	/// Rows come in pairs around each month's cutoff: (1, 19) gives 11 and (1, 20) gives 0. So
	/// index 0 starts on 20 January, and the numbering wraps from 11 back to 0 there.
	/// </summary>
	[Theory]
	[InlineData(1, 19, 11)] [InlineData(1, 20, 0)] [InlineData(2, 18, 0)] [InlineData(2, 19, 1)]
	[InlineData(3, 20, 1)] [InlineData(3, 21, 2)] [InlineData(4, 19, 2)] [InlineData(4, 20, 3)]
	[InlineData(5, 20, 3)] [InlineData(5, 21, 4)] [InlineData(6, 20, 4)] [InlineData(6, 21, 5)]
	[InlineData(7, 20, 5)] [InlineData(7, 21, 6)] [InlineData(8, 22, 6)] [InlineData(8, 23, 7)]
	[InlineData(9, 22, 7)] [InlineData(9, 23, 8)] [InlineData(10, 22, 8)] [InlineData(10, 23, 9)]
	[InlineData(11, 21, 9)] [InlineData(11, 22, 10)] [InlineData(12, 21, 10)] [InlineData(12, 22, 11)]
	public void ElSignoCambiaEnElDiaDeCorteDeCadaMes(int mes, int dia, int signo)
	{
		Ejecutar("ActualizarDia " + dia, "ActualizarMes " + mes, "ActualizarSigno");
		Assert.Equal(signo, Programa.Ui().signo);
	}

	[Fact]
	public void ElPegasoSeMuestraYSeOculta()
	{
		GameObject pegaso = Programa.Buscar("ActivarPegaso").GetComponent<ActivarPegaso>().pegaso;
		Ejecutar("enviar ActivarPegaso Activar");
		Assert.True(pegaso.activeSelf);
		Ejecutar("enviar ActivarPegaso Desactivar");
		Assert.False(pegaso.activeSelf);
	}

	[Fact]
	public void LaPrimeraUISobreviveYUnaCopiaSeDestruye()
	{
		AdministradorJuego a = Programa.Ui();
		GameObject pegasoAntes = Programa.Buscar("ActivarPegaso");
		// After a restart, exactly one UI-tagged object remains and it is the original.
		// ActivarPegaso is a new instance, so the scene was rebuilt around the kept UI.
		Ejecutar("Reiniciar", "esperar 0.1");
		Assert.Single(Anfitrion.Escena, g => g.tag == "UI");
		Assert.Same(a, Programa.Ui());
		Assert.NotSame(pegasoAntes, Programa.Buscar("ActivarPegaso"));
	}
}
