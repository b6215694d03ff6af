/*
 * Builds an administrative dashboard of three monthly charts covering the current month and the
 * eleven months before it. Page_Load gets the per-user Session object through the SLDSession
 * property, which creates it on first use and keeps it in ASP.NET session state. It then runs one
 * scalar SQL query per month per measure through GetFirstInt. The first chart counts empresas rows
 * with version 1 by update month; the other two show counts and summed valor of matching financial
 * transactions, in total and split by four conta values. DotNet.Highcharts renders each chart to
 * HTML, and the three strings are joined into the ltr Literal.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.JALNOTO;
using DotNet.Highcharts;
using DotNet.Highcharts.Enums;
using DotNet.Highcharts.Helpers;
using DotNet.Highcharts.Options;
using DotNet.Highcharts.Options.SubOptions;

namespace galriVex
{
    /// <summary>
    /// Code-behind for the dashboard page; all work happens in Page_Load, with no postback
    /// handling, so the charts are rebuilt from the database on every request.
    /// </summary>
    public class administrativo_overview : System.Web.UI.Page
    {
        /// <summary>
        /// Literal that receives the combined chart markup at the end of Page_Load; the .aspx
        /// markup must declare a control with this ID, or the assignment fails with a null
        /// reference.
        /// </summary>
        protected Literal ltr;

        public string SeriesA { get; set; }

        /// <summary>
        /// Lazily created wrapper kept in ASP.NET session state under the key "session"; every
        /// database query in Page_Load goes through this getter, so the null and Active checks run
        /// again on each call.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                // On the first access in a user's session the slot is empty, so Global.GetSession
                // builds the object from the current Session and Response and stores it before the
                // cast on the next line reads it back.
                if ((Session)Session["session"] == null)
                    Session["session"] = Global.GetSession(Session, Response);
                Session _session = (Session)Session["session"];

                // When the stored session is not active, the page records a return target built
                // from the current grp query value, e.g. grp=5 gives "dash.aspx?grp=5", but still
                // hands the inactive session back to the caller.
                if (!_session.Active)
                    Global.SetUltimaPagina(Session, "dash.aspx?grp=" + Request["grp"]);

                return _session;

            }
            set
            {
                // Overwrites the shared slot, so every later getter call in the same user session
                // returns the assigned object.
                Session["session"] = value;
            }

        }
        /// <summary>
        /// Runs twelve empresas queries and then ten loops of twelve transaction queries, builds
        /// three charts whose twelve x-axis labels line up with the twelve data points by index,
        /// and writes their HTML into ltr.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
			// The first data point is eleven months back; AddMonths keeps the target month even
			// when the day does not exist there (for example, the 31st clamps to the month's last
			// day), so the year and month passed to the query are still correct.
			DateTime d = DateTime.Now;
			d = d.AddMonths(-11);
            // Counts empresas rows with version 1 whose updatedate falls in the given year and
            // month; both values are bound as @arg1 and @arg2, and the int result is widened to
            // double for the chart data.
            double cadastrosPlanilha01 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            // d is reset from DateTime.Now before each offset, so every step is measured from
            // today rather than chained onto the previous month.
            d = DateTime.Now;
            d = d.AddMonths(-10);
            double cadastrosPlanilha02 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-9);
            double cadastrosPlanilha03 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-8);
            double cadastrosPlanilha04 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-7);
            double cadastrosPlanilha05 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-6);
            double cadastrosPlanilha06 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-5);
            double cadastrosPlanilha07 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-4);
            double cadastrosPlanilha08 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-3);
            double cadastrosPlanilha09 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-2);
            double cadastrosPlanilha10 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            d = d.AddMonths(-1);
            double cadastrosPlanilha11 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);
            d = DateTime.Now;
            // No offset here, so the twelfth point is the current, still incomplete month.
            double cadastrosPlanilha12 = SLDSession.GetFirstInt("select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1", d.Year, d.Month);

            // Starts the label offset at -11 so the post-increments in the array below give labels
            // for offsets -11 through 0, matching the order of cadastrosPlanilha01 through
            // cadastrosPlanilha12.
            int i = -11;

            // First chart: a single series of monthly empresas counts. Labels use the "MMM "
            // format, which gives the current culture's abbreviated month name followed by a
            // space.
            Highcharts chart = new Highcharts("Cadastros").SetCredits(new Credits { Enabled = true, Href = "http://www.vendor.example", Text = "galriVex" })
                .SetSubtitle(new Subtitle { Text = "Total de cadastros realizados no ultimo ano" })
                .SetTitle(new Title
                {
                    Text = "Cadastros Mensais"
                })
                .SetXAxis(new XAxis
                {
                    Categories = new[] {   DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM ")
                    }
                }
                )

                .SetSeries(new[]
           {new Series {Data = new Data(new object[] {cadastrosPlanilha01,cadastrosPlanilha02,cadastrosPlanilha03,cadastrosPlanilha04,cadastrosPlanilha05,cadastrosPlanilha06,cadastrosPlanilha07,cadastrosPlanilha08,cadastrosPlanilha09,cadastrosPlanilha10,cadastrosPlanilha11,cadastrosPlanilha12 }),
                        Name = "Cadastros no Mês"
                        
                        }});

            // qtd's length of 12 also sets the bound for every loop that follows, so all ten
            // arrays are filled over the same twelve months.
            int[] qtd = new int[12];
            int x;
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                // x - 11 maps array index to month offset: x = 0 is eleven months ago and x = 11
                // is the current month. If the current month is March, index 0 is April of the
                // previous year.
                d = d.AddMonths(x - 11);
                // Counts transactions in that month with tipocredito, tipotransacao and status all
                // equal to 1; the four loops that follow add a conta filter of 1 to 4, one value
                // each.
                qtd[x] = SLDSession.GetFirstInt("select count(*) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1", d.Year, d.Month);
            }
            int[] qtdCartao = new int[12];
            // Same month mapping and base filter as the total count loop, narrowed to conta = 1;
            // the next three loops repeat this pattern for conta 2, 3 and 4.
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                qtdCartao[x] = SLDSession.GetFirstInt("select count(*) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 1", d.Year, d.Month);
            }
            int[] qtdBoleto = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                qtdBoleto[x] = SLDSession.GetFirstInt("select count(*) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 2", d.Year, d.Month);
            }
            int[] qtdDebito = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                qtdDebito[x] = SLDSession.GetFirstInt("select count(*) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 3", d.Year, d.Month);
            }
            int[] qtdTransferencia = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                qtdTransferencia[x] = SLDSession.GetFirstInt("select count(*) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 4", d.Year, d.Month);
            }
            
            
            // Second group of five loops: the same total and per-conta filters as the counts
            // above, but summing valor instead of counting rows.
            int[] valorT = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                // The sum comes back through GetFirstInt, so each month's amount is stored as an
                // int.
                valorT[x] = SLDSession.GetFirstInt("select sum(valor) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1", d.Year, d.Month);
            }
            int[] valortCartao = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                valortCartao[x] = SLDSession.GetFirstInt("select sum(valor) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 1", d.Year, d.Month);
            }
            int[] valortBoleto = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                valortBoleto[x] = SLDSession.GetFirstInt("select sum(valor) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 2", d.Year, d.Month);
            }
            int[] valorDebito = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                valorDebito[x] = SLDSession.GetFirstInt("select sum(valor) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 3", d.Year, d.Month);
            }
            int[] valorTransferencia = new int[12];
            for (x = 0; x < qtd.Length; x++)
            {
                d = DateTime.Now;
                d = d.AddMonths(x - 11);
                valorTransferencia[x] = SLDSession.GetFirstInt("select sum(valor) from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 4", d.Year, d.Month);
            }


            // After the loops, x is 12 and i is 1 from the first chart, so both must be reset
            // before they are reused as indexes and offsets below.
            i = -11;
            x = 0;
            // One counter per series (x, y, z, a, b), each walking its own array from 0 to 11. C#
            // evaluates array initializer elements left to right, so arr[c++] repeated twelve
            // times yields elements 0 through 11 in order.
            int y = 0;
            int z = 0;
            int a = 0;
            int b = 0;

                    
            // Second chart: five series of monthly transaction counts, total first and then the
            // conta 1 to 4 splits in that order. The string passed to the constructor gives each
            // chart its own name, so the three charts stay distinct on the same page.
            Highcharts chart2 = new Highcharts("CadastrosVendas").SetCredits(new Credits { Enabled = true, Href = "http://www.vendor.example", Text = "galriVex" })



                .SetSubtitle(new Subtitle { Text = "Total de pagamentos realizados no ultimo ano" })
                .SetTitle(new Title
                {
                    Text = "Pagamentos Mensais"
                })
                .SetXAxis(new XAxis
                {
                    Categories = new[] {   DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM ")
                    }
                }
                ).SetSeries(new[]
           {new Series {Data = new Data(new object[] {qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++],qtd[x++]}),
                        Name = "Total de pagamentos"
                        
                        },
            new Series {Data = new Data(new object[] {qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++],qtdCartao[y++]}),
                        Name = "Pagamentos PagSeguro"
                        
                        },
            new Series {Data = new Data(new object[] {qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++],qtdBoleto[z++]}),
                        Name = "Depositos Bradesco"
                        
                        },
            new Series {Data = new Data(new object[] {qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++],qtdDebito[a++]}),
                        Name = "Depositos Itau"
                        
                        },
            new Series {Data = new Data(new object[] {qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++],qtdTransferencia[b++]}),
                        Name = "Despositos Caixa"
                        }});

            // Every counter ends at 12 after building the second chart. Without this reset, the
            // first valorT[x++] in the third chart would read index 12 and throw
            // IndexOutOfRangeException, and the labels would start at the wrong month.
            i = -11;
            x = 0;
            y = 0;
            z = 0;
            a = 0;
            b = 0;


            // Third chart: same layout and series order as the second, fed from the valor sums, so
            // each series here pairs with the count series of the same name there.
            Highcharts chart3 = new Highcharts("CadastrosVendasValor").SetCredits(new Credits { Enabled = true, Href = "http://www.vendor.example", Text = "galriVex" })



                .SetSubtitle(new Subtitle { Text = "Valor recebido no ultimo ano" })
                .SetTitle(new Title
                {
                    Text = "Recebimentos Mensais"
                })
                .SetXAxis(new XAxis
                {
                    Categories = new[] {   DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM "),
                                         DateTime.Now.AddMonths(i++).ToString("MMM ")
                    }
                }
                ).SetSeries(new[]
           {new Series {Data = new Data(new object[] {valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++],valorT[x++]}),
                        Name = "Total de recebimentos"
                        
                        },
            new Series {Data = new Data(new object[] {valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++],valortCartao[y++]}),
                        Name = "Pagamentos PagSeguro"
                        
                        },
            new Series {Data = new Data(new object[] {valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++],valortBoleto[z++]}),
                        Name = "Depositos Bradesco"
                        
                        },
            new Series {Data = new Data(new object[] {valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++],valorDebito[a++]}),
                        Name = "Depositos Itau"
                        
                        },
            new Series {Data = new Data(new object[] {valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++],valorTransferencia[b++]}),
                        Name = "Despositos Caixa"
                        }});

            
            // The three rendered HTML strings are concatenated in chart order, so the page shows
            // the empresas chart first, then transaction counts, then transaction sums.
            ltr.Text = chart.ToHtmlString() + chart2.ToHtmlString() + chart3.ToHtmlString();
            
        }
    }
}
