/*
 * Carries one loan row as settable properties with no logic of its own, pairing a Matricula and a
 * CPF with bank and contract identifiers, a term, two real amounts, and integer type and status
 * codes.
 */
using System.Web; 
using System.Web.SessionState; 
using galriVex.Veloz.Framework; 
namespace galriVex.JALNOTO.Framework
{ 
public class TunelINSSEmprestimo  
{ 
public double id 
 { get; set; } 
 public Matricula numbenef 
 { get; set; } 
 public CPF cpf 
 { get; set; } 
 public string idbanco 
 { get; set; } 
 public string idcontrato 
 { get; set; } 
 public Prazo primdesc 
 { get; set; } 
 public int prazo 
 { get; set; } 
 public real vlparc 
 { get; set; } 
 public real vlemprest 
 { get; set; } 
 public int tipo_emprest 
 { get; set; } 
 public int situacao_emprest 
 { get; set; } 
 public string cad_origem 
 { get; set; } 
} } 
