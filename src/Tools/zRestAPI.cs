using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

using Newtonsoft.Json;

namespace RensaRio.Tools
{
    /// <summary>
    /// Holds only the target host and port; every request gets a fresh HttpWebRequest, so no
    /// connection state carries over between calls.
    /// </summary>
    class zRestAPI
    {

        String server = null;
        /// <summary>
        /// Port part of every device command URL; stays 0 until SetServer is called.
        /// </summary>
        uint port = 0;

        /// <summary>
        /// Executes the specified GET request.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>The response text.</returns>
        private string Execute(String url)
        {
            // Empty string is the failure value, and every caller tests for "", so an empty 200
            // body counts as failure too.
            string response = "";

            // Starting at 1 means the loop body runs at most once: success sets tries to 0, and an
            // exception decrements it to 0.
            int tries = 1;
            bool parsed = true;
            Uri uri = null;
            try
            {
                uri = new Uri(url);
            }
            catch (System.UriFormatException)
            {
                // A malformed URL skips the loop entirely, so the method returns "" without
                // sending anything.
                parsed = false;
            }
            while (parsed && tries > 0)
            {
                // Every request in this class uses the same settings: no keep-alive, pipelining,
                // chunking or proxy, so each call opens and closes its own connection.
                HttpWebRequest req = WebRequest.Create(uri) as HttpWebRequest;
                req.AllowAutoRedirect = true;
                req.KeepAlive = false;
                req.Pipelined = false;
                req.SendChunked = false;
                req.Proxy = null;
				// Both timeouts are in milliseconds, so a device that takes longer than one second
				// to connect or send is treated as a failure.
				req.Timeout = 1000;
				req.ReadWriteTimeout = 1000;
                try
                {
                    using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
                    {
                        // Any other completed status leaves response as "". Error statuses throw
                        // WebException from GetResponse and are handled in the catch.
                        if (resp.StatusCode == HttpStatusCode.OK)
                        {
                            StreamReader resStream = new StreamReader(resp.GetResponseStream());
                            response = resStream.ReadToEnd();
                            resStream.Close();
                        }
                    }
                    // Ends the loop after any exchange that completed, whether or not the status
                    // was OK.
                    tries = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to connect?");
                    Console.WriteLine(e.Message);
                    // The failure is only written to the console, and the caller sees nothing but
                    // the empty return value.
                    tries--;
                }
            }
            return response;
        }

        /// <summary>
        /// Downloads the specified file from url to file.
        /// </summary>
        /// <param name="url">The URL of the file to download.</param>
        /// <param name="filepath">The path of the local file to download to.</param>
        /// <returns>True on success.</returns>
        public bool Download(String url, String filepath)
        {
            // Stays false unless the whole body has been copied into the file.
            bool success = false;
            try
            {
                HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                req.AllowAutoRedirect = true;
                req.KeepAlive = false;
                req.Pipelined = false;
                req.SendChunked = false;
                req.Proxy = null;
				req.Timeout = 1000;
				req.ReadWriteTimeout = 1000;
                // Status is not checked here, so a non-error response with any body is saved to
                // the file.
                using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
                {
                    // Response stream
                    Stream tempstream = resp.GetResponseStream();

                    // File stream, closed even when the copy fails
                    using (Stream filebuffer = File.Create(filepath))
                    {
                        // Streams the body straight into the file without holding it in memory.
                        // File.Create overwrites an existing file at filepath.
                        tempstream.CopyTo(filebuffer);
                    }
                    // Set only after the file stream has been closed by the inner using block.
                    success = true;
                }
            }
            catch (WebException)
            {
                // Only these three exception types are turned into false; any other exception
                // propagates to the caller.
                success = false;
            }
            catch (UriFormatException)
            {
                success = false;
            }
            catch (IOException)
            {
                success = false;
            }
            // On failure a partly written or empty file may remain at filepath, because nothing
            // deletes it.
            return success;
        }

        /// <summary>
        /// Gets the download stream.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="body">The body.</param>
        /// <param name="size">The size.</param>
        /// <returns>True on success.</returns>
        public bool GetDownloadStream(String url, out Stream body, out long size)
        {
            bool success = false;
            // Out parameters are reset first so that every failure path leaves body null and size
            // 0.
            body = null;
            size = 0;
            try
            {
                HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                req.AllowAutoRedirect = true;
                req.KeepAlive = false;
                req.Pipelined = false;
                req.SendChunked = false;
                req.Proxy = null;
				req.Timeout = 1000;
				req.ReadWriteTimeout = 1000;
                // The response is not disposed here. The caller owns the returned stream and must
                // close it, as GetCurrentUserAvatar does.
                HttpWebResponse resp = req.GetResponse() as HttpWebResponse;
                body = resp.GetResponseStream();
                // HttpWebResponse reports -1 when no Content-Length header was sent, so callers
                // can't take this as a byte count without checking it.
                size = resp.ContentLength;
                success = true;
            }
            catch (WebException)
            {
                body = null;
                success = false;
            }
            catch (UriFormatException)
            {
                body = null;
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Sets the server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="port">The port.</param>
        /// <returns>Always true.</returns>
        public bool SetServer(String server, uint port)
        {
            // No validation is done. A null or malformed host only shows up later, as failed
            // requests.
            this.server = server;
            this.port = port;
            return true;
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns>True on success.</returns>
        public bool GetVersion(out String version)
        {
            bool success = false;
            version = "";
            try
            {
                version = "";
                string action = "getversion";
                string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
                String response = Execute(url);
                if (response != "")
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(response);
                    // Selects the parameter element whose key attribute is applicationversion. If
                    // it is missing, node is null and the next line throws, which the catch
                    // swallows, so the method returns false with version "".
                    XmlNode node = doc.SelectSingleNode("/zxml/response/parameter[@key='applicationversion']");
                    version = node.Attributes["value"].Value;
                    success = true;
                }
            }
            catch(Exception)
            {
                // Not worried about it...
            }
            return success;
        }

        /// <summary>
        /// Sets the light out, toggling on and off the LEDS!
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <returns>True on success.</returns>
        public bool SetLightOut(bool value)
        {
            bool success = false;
            string action = "setled";
            string led = "calrevik";
            // Example: value true produces "led=calrevik&lightsout=true".
            string paramdata = "led="+led+"&lightsout="+(value?"true":"false");

            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action + "&"+paramdata;
            String response = Execute(url);
            if(response != "")
            {
                // Success is never reset, so the result is true if either of the two requests got
                // a body. For example, a failed calrevik request followed by a working camera
                // request still returns true.
                success = true;
            }

            // The same setting is sent a second time for the camera LED, so two round trips happen
            // on every call.
            led = "camera";
            paramdata = "led=" + led + "&lightsout=" + (value ? "true" : "false");

            url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action + "&" + paramdata;
            response = Execute(url);
            if (response != "")
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Restarts this instance.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool Restart()
        {
            bool success = false;
            string action = "reboot";
            // Success only means the device answered with a body. Whether it actually reboots is
            // not checked.
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
            String response = Execute(url);
            if(response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Projectors this instance.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool Projector()
        {
            bool success = false;
            string action = "projector";
            // Sends the projector action without a port, so the device side chooses the behaviour.
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
            String response = Execute(url);
            if (response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Projectors the specified vncport.
        /// </summary>
        /// <param name="vncport">The vncport.</param>
        /// <returns>True on success.</returns>
        public bool Projector(int vncport)
        {
            bool success = false;
            string action = "projector";
            // Same action as the overload without a port, plus a port parameter taken from
            // vncport.
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action+"&port="+vncport.ToString();
            String response = Execute(url);
            if (response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Gets the online version.
        /// </summary>
        /// <param name="baseurl">The baseurl.</param>
        /// <param name="application">The application.</param>
        /// <param name="version">The version.</param>
        /// <param name="downloadurl">The downloadurl.</param>
        /// <param name="size">The size.</param>
        /// <returns>True on success.</returns>
        public bool GetOnlineVersion(String baseurl, String application, out String version, out String downloadurl, out int size)
        {
            bool success = false;
            String baseloc, filesource, xmlstring;
            String thisversion = "";
            String thisurl = "";
            String thissize = "";
            int thissz = 0;
            baseloc = baseurl + "/" + application;
            filesource = baseloc + "/application.xml";
            // Execute is called with a full URL here, so the server and port fields are not used.
            xmlstring = Execute(filesource);
            if (xmlstring != "")
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(xmlstring);
                    thisversion = doc.SelectSingleNode("/telyapplication/application/@version").Value;
                    thisurl = baseloc + "/" + doc.SelectSingleNode("/telyapplication/application/@relativeurl").Value;
                    thissize = doc.SelectSingleNode("/telyapplication/application/@size").Value;
                    // A size that is not an integer or is out of Int32 range throws
                    // FormatException or OverflowException, and both are caught below.
                    thissz = Int32.Parse(thissize);
                    success = true;
                }
                catch (System.Xml.XmlException)
                { }
                catch (System.Xml.XPath.XPathException)
                { }
                catch (System.NullReferenceException)
                { }
                catch (System.FormatException)
                { }
                catch (System.OverflowException)
                { }
            }
            // The outs are copied from the locals even on failure. If a later attribute was
            // missing, version can be non-empty while the method returns false, so callers should
            // check the return value first.
            version = thisversion;
            downloadurl = thisurl;
            size = thissz;
            return success;
        }

        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <param name="skypename">The skypename.</param>
        /// <param name="displayname">The displayname.</param>
        /// <param name="status">The status.</param>
        /// <returns>True on success.</returns>
        public bool GetCurrentUser(out string skypename, out string displayname, out string status)
        {
            bool success = false;
            skypename = "";
            displayname = "";
            status = "";
            string action = "getcurrentuser";
            // Missing parameter elements or value attributes surface as NullReferenceException and
            // are caught.
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
            String response = Execute(url);
            if (response != "")
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(response);
                    // The three lookups fill the outs one by one. If displayname is missing,
                    // skypename is already set, yet the method returns false.
                    skypename = doc.SelectSingleNode("/zxml/response/parameter[@key='skypename']").Attributes["value"].Value;
                    displayname = doc.SelectSingleNode("/zxml/response/parameter[@key='displayname']").Attributes["value"].Value;
                    status = doc.SelectSingleNode("/zxml/response/parameter[@key='status']").Attributes["value"].Value;
                    success = true;
                }
                catch (System.Xml.XmlException)
                { }
                catch (System.Xml.XPath.XPathException)
                { }
                catch (System.NullReferenceException)
                { }

            }
            return success;
        }

        /// <summary>
        /// Gets the current user avatar.
        /// </summary>
        /// <param name="picturebox">The picturebox.</param>
        /// <returns>True on success.</returns>
        public bool GetCurrentUserAvatar(PictureBox picturebox)
        {
            bool success = false;
            bool r = false;
            string action = "getlocalavatar";
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
            Stream body;
            long size;
            // This first request only probes whether an avatar exists and how big it is. Its
            // stream is closed right away.
            r = GetDownloadStream(url, out body, out size);
            if (body != null)
            {
                body.Close();
                body.Dispose();
            }
            // size > 0 rules out both the -1 "unknown length" case and an empty avatar, and either
            // one clears the picture box.
            if (r && size > 0)
            {
                try
                {
                    // PictureBox.Load downloads the same URL a second time itself, so the avatar
                    // is fetched twice and the probe can disagree with this load.
                    picturebox.Load(url);
                    success = true;
                }
                catch (Exception) { Console.WriteLine("Caught Something!!!"); }
            }
            else
                picturebox.Image = null;

            return success;
        }

        /// <summary>
        /// Signs the out.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool SignOut()
        {
            bool success = false;
            string action = "signout";
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action;
            // Like the other commands, success only reflects a non-empty reply, not a confirmed
            // sign-out.
            String response = Execute(url);
            if(response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Signs the in.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>True on success.</returns>
        public bool SignIn(string username, string password)
        {
            bool success = false;
            string action = "signin";
            // Both values are escaped with Uri.EscapeDataString, and null becomes "". For example,
            // "a b" becomes "a%20b". The password travels in the query string of a plain GET.
            string url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action+"&skypename="+Uri.EscapeDataString(username ?? "")+"&password="+Uri.EscapeDataString(password ?? "");
            String response = Execute(url);
            if(response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// PTZs the specified side.
        /// </summary>
        /// <param name="side">The side.</param>
        /// <param name="command">The command.</param>
        /// <returns>True on success.</returns>
        public bool PTZ(PTZSide side, PTZCommand command)
        {
            bool success = false;
            string action = "ptz";
            string url;
            string response;
            string sides;
            // If no case below matches, this stays "" and the request goes out with an empty
            // command parameter.
            string movecommand="";
            // LOCAL maps to local=true. Any other side, which here means REMOTE, maps to
            // local=false.
            sides = side==PTZSide.LOCAL?"true":"false";
            switch (command)
            {
                case PTZCommand.UP:
                    movecommand = "up";
                    break;
                case PTZCommand.DOWN:
                    movecommand = "down";
                    break;
                case PTZCommand.LEFT:
                    movecommand = "left";
                    break;
                case PTZCommand.RIGHT:
                    movecommand = "right";
                    break;
                case PTZCommand.ZOOMIN:
                    movecommand = "zoom_in";
                    break;
                case PTZCommand.ZOOMOUT:
                    movecommand = "zoom_out";
                    break;
            }
            // Example: REMOTE with ZOOMIN gives "...function=ptz&local=false&command=zoom_in".
            url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action+"&local="+sides+"&command="+ movecommand;
            response = Execute(url);
            if (response != "")
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Telies the share.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="callbackaddress">The callbackaddress.</param>
        /// <param name="callbackport">The callbackport.</param>
        /// <param name="callbackmessage">The callbackmessage.</param>
        /// <param name="error">The error.</param>
        /// <returns>True on success.</returns>
        public bool calrevikShare(String identifier, out String callbackaddress, out UInt16 callbackport, out string callbackmessage, out string error)
        {
            bool success = false;
            string action = "calrevikShare";
            // The server host is sent twice, once as the authority and once as the
            // calrevikHDaddress parameter. identifier is appended without escaping.
            String url = "http://" + server + ":" + port.ToString() + "/api/execute?function=" + action + "&calrevikHDaddress=" + server + "&calrevikShareID=" + identifier;
            String payload;
            callbackaddress = "";
            callbackport = 0;
            callbackmessage = "";
            error = "";
            try
            {
                payload = Execute(url);
                if (payload != "")
                {
                    Console.WriteLine(payload);
                    // Parses the body as dynamic JSON. A body that is not JSON throws and ends up
                    // in the catch below, which returns false.
                    dynamic dynamicJson = JsonConvert.DeserializeObject<dynamic>(payload);
                    // A reply without a "result" member yields null and falls through to reading
                    // "error".
                    dynamic value = dynamicJson["result"];
                    if (value != null)
                    {
                        Console.WriteLine(value);
                        String cbaddress = value["callback"];
                        // The JSON port value is converted to UInt16 at runtime. A missing,
                        // non-numeric or out-of-range value throws, and the catch returns false.
                        UInt16 cbport = value["port"];
                        String cbmessage = value["message"];
                        Console.WriteLine("cbaddress = "+cbaddress);
                        Console.WriteLine("cbport = " + cbport);
                        Console.WriteLine("cbmessage = " + cbmessage);
                        // The outs are set only after all three values have been read, so a failed
                        // read leaves them all at their defaults.
                        callbackaddress = cbaddress;
                        callbackport = cbport;
                        callbackmessage = cbmessage;
                        success = true;
                    }
                    else
                    {
                        dynamic errorValue = dynamicJson["error"];
                        // If "error" is also missing, errorValue is null and calling ToString on
                        // it throws. That is caught below, leaving error as "".
                        error = errorValue.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return success;
        }

        /// <summary>
        /// Chooses the value of the local flag in PTZ: LOCAL sends true and REMOTE sends false.
        /// </summary>
        public enum PTZSide
        {
            LOCAL,
            REMOTE
        }

        /// <summary>
        /// Each member maps to the command word PTZ sends: up, down, left, right, zoom_in or
        /// zoom_out.
        /// </summary>
        public enum PTZCommand
        {
            UP,
            DOWN,
            LEFT,
            RIGHT,
            ZOOMIN,
            ZOOMOUT
        }

    }
}
