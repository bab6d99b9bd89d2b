/*
 * Splits a byte stream, fed in arbitrary chunks, into segments ended by a delimiter byte sequence
 * and queues each finished segment on qoutput. SetToken must succeed before ProcessChunk or
 * Finish, since both index into the token. Pending segment bytes and any partly matched delimiter
 * carry over between ProcessChunk calls, so a delimiter split across chunks is still found, and
 * Finish queues the remainder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RensaRio.Tools
{
    class zChunkTokenizer
    {
        /// <summary>
        /// Finished segments, in the order they were completed.
        /// </summary>
        public Queue<byte[]> qoutput;

        MemoryStream mstream;
        enum EngineState {Initial, InsideToken, InsideData };
        byte[] token;
        /// <summary>
        /// Delimiter bytes matched so far, kept so they can be written back as data if the match
        /// fails; tokenindex counts them.
        /// </summary>
        byte[] shadowtoken;
        int tokenindex;
        bool startontoken;
        bool includetoken;
        bool includetokenfront;
        EngineState state;
        public zChunkTokenizer()
        {
            qoutput = new Queue<byte[]>();
            mstream = new MemoryStream();
            token = null;
            tokenindex = 0;
            shadowtoken = null;
            startontoken = false;
            includetoken = true;
            includetokenfront = false;
            state = EngineState.Initial;

        }

        /// <summary>
        /// Returns false and keeps the earlier settings when token is null or empty; the token is
        /// cloned, so later edits to the caller's array have no effect.
        /// </summary>
        public bool SetToken(byte[] token, bool includetoken = true, bool startontoken = false, bool includetokenfront = false)
        {
            bool r = false;
            if (token != null &&  token.Length >= 1)
            {
                this.token = (byte[])token.Clone();
                this.shadowtoken = new byte[this.token.Length];
                this.includetoken = includetoken;
                this.startontoken = startontoken;
                this.includetokenfront = includetokenfront;
                r = true;
            }
            return r;
        }

        public bool ProcessChunk(byte[] chunk)
        {
            bool r = true;
            int i = 0;
            bool hasfallen;
            if (state == EngineState.Initial)
            {
                state = EngineState.InsideData;
            }
            while (i < chunk.Length)
            {
                hasfallen = true;
                // A byte equal to token[0] is not consumed here: hasfallen stays false, so the
                // same byte is handled again in InsideToken and stored as the first matched byte.
                if (state == EngineState.InsideData)
                {
                    if (chunk[i] == token[0])
                    {
                        state = EngineState.InsideToken;
                        tokenindex = 0;
                        hasfallen = false;
                    }
                    else
                    {
                        mstream.Write(chunk, i, 1);
                    }
                }
                else if (state == EngineState.InsideToken)
                {
                    // A full match is only seen on the byte after the delimiter, and that byte is
                    // then handled again as data. With token ";" and input "ab;cd", "ab;" is
                    // queued when 'c' arrives and "cd" waits for Finish.
                    if (tokenindex >= token.Length)
                    {
                        state = EngineState.InsideData;
                        tokenindex = 0;
                        // An empty segment, as with two adjacent delimiters or a delimiter at the
                        // very start, is not queued, so that delimiter is dropped.
                        if (mstream.Length > 0)
                        {
                            byte[] buff = null;
                            if (includetoken)
                            {
                                byte[] tstream = mstream.ToArray();
                                int len = tstream.Length + token.Length;
                                buff = new byte[len];
                                // With includetokenfront the delimiter goes before the segment it
                                // ends, giving ";ab" instead of "ab;".
                                if (includetokenfront)
                                {
                                    token.CopyTo(buff, 0);
                                    tstream.CopyTo(buff, token.Length);
                                }
                                else
                                {
                                    tstream.CopyTo(buff, 0);
                                    token.CopyTo(buff, tstream.Length);
                                }
                            }
                            else
                            {
                                buff = mstream.ToArray();
                            }
                            qoutput.Enqueue(buff);
                        }
                        mstream.Dispose();
                        mstream = new MemoryStream();
                        hasfallen = false;
                    }

                    else
                    {
                        // On a mismatch the matched prefix becomes ordinary data, and the current
                        // byte is handled again from InsideData, where it may start a new match.
                        if (chunk[i] != token[tokenindex])
                        {
                            mstream.Write(shadowtoken, 0, tokenindex);
                            state = EngineState.InsideData;
                            tokenindex = 0;
                            hasfallen = false;
                        }
                        else
                        {
                            shadowtoken[tokenindex++] = chunk[i];
                        }
                    }

                }
                if (hasfallen)
                {
                    i++;
                }
            }//while
            return r;
        }//process

        public void Finish()
        {
            // A delimiter at the very end of the input is still pending here, because completion
            // waits for a following byte; its bytes are kept only when includetoken is set.
            if(tokenindex == token.Length)
            {
                if (includetoken)
                {
                    mstream.Write(shadowtoken, 0, tokenindex);
                }
            }
            else
            {
                mstream.Write(shadowtoken, 0, tokenindex);
            }

            // The last segment is queued even when it is empty.
            byte[] buff = mstream.ToArray();
            qoutput.Enqueue(buff);
        }

    }
}
