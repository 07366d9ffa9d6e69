/*
 * A WebClient that gives each request it creates a 6000 millisecond timeout.
 */
using System.Net;
using System;


class MyWebClient : WebClient
{
    public MyWebClient()
        : base()
    {

    }

    protected override WebRequest GetWebRequest(Uri address)
    {
		var wr = base.GetWebRequest (address);
		wr.Timeout = 6000;
		return wr;
    }
}
