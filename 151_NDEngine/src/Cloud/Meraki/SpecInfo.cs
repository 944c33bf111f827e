/*
 * Reads an OpenAPI-style JSON document into a flat list of GET endpoints. Parse walks the
 * top-level "paths" object. For each URL template it uses only the "get" operation and collects
 * its description, operationId, parameters and tags. URLs without a "get" produce no entry.
 * Parameters whose "in" is neither path nor query are dropped.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.Cloud.Meraki
{
    /// <summary>
    /// One parameter of a GET operation, as read from the parameters array.
    /// </summary>
    public class SpecInfoParam
    {
        /// <summary>
        /// Only these two locations are kept. Parse discards a parameter whose "in" names any other
        /// location.
        /// </summary>
        public enum ParamLocationEnum
        {
            Path,
            Query
        }
        public string ParamName { get; set; }
        /// <summary>
        /// This is true only when the parameter's "required" value prints as "true", ignoring case.
        /// Otherwise it keeps the default false.
        /// </summary>
        public bool IsReqiered { get; set; }
        public ParamLocationEnum ParamLocation { get; set; }
        /// <summary>
        /// Parse never fills this list.
        /// </summary>
        public List<string> OptinalValues { get; set; }
    }

    public class SpecInfo
    {
        /// <summary>
        /// This is the path template used as the key under "paths", such as
        /// "/organizations/{organizationId}/networks". It does not include the API base URL.
        /// </summary>
        public string URL { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Taken from the operation's operationId.
        /// </summary>
        public string KeyName { get; set; }
        public List<SpecInfoParam> ParamList { get; set; }
        public List<string> Tags { get; set; }

        /// <summary>
        /// Entries follow the order of the document's paths. Top-level members other than "paths"
        /// are ignored.
        /// </summary>
        public static List<SpecInfo> Parse(string text)
        {
            List<SpecInfo> res = new List<SpecInfo>();
            // If the root is an array, its children are not properties, so their names are null
            // and they are skipped.
            var parsed = JToken.Parse(text).Children();

            foreach(var cur_1 in parsed)
            {
                var name = (cur_1 as JProperty)?.Name;
                if(string.IsNullOrEmpty(name) == false)
                {
                    if(name == "paths")
                    {
                        foreach(var cur_2 in (cur_1 as JProperty).Value.Children())
                        {
                            var url = (cur_2 as JProperty).Name;
                            string description = null;
                            string keyName = null;
                            List<SpecInfoParam> paramList = null;
                            List<string> tags = null;

                            if(string.IsNullOrEmpty(url) == false)
                            {
                                // This becomes true only if a "get" key is present under the URL.
                                // Other HTTP methods are ignored.
                                bool suppotred = false;
                                foreach(var cur_3 in (cur_2 as JProperty).Value.Children())
                                {
                                    
                                    if((cur_3 as JProperty).Name == "get")
                                    {
                                        suppotred = true;
                                        foreach(var cur_5 in (cur_3 as JProperty).Value.Children())
                                        {
                                            if ((cur_5 as JProperty).Name == "description")
                                            {
                                                description =
                                                    (cur_5 as JProperty).Value.ToString();
                                            }
                                            else if ((cur_5 as JProperty).Name == "operationId")
                                            {
                                                keyName =
                                                    (cur_5 as JProperty).Value.ToString();
                                            }
                                            else if ((cur_5 as JProperty).Name == "parameters")
                                            {
                                                // Each parameter object maps to a SpecInfoParam, and
                                                // a null result drops it. If "in" is missing,
                                                // ParamLocation keeps the enum default Path. If
                                                // "name" is missing, ParamName stays null.
                                                paramList = ((cur_5 as JProperty).Value as JArray)?.Select(cur =>
                                                    {
                                                        SpecInfoParam currentParam = new SpecInfoParam();
                                                        foreach(var cur_8 in cur.Children())
                                                        {
                                                            if((cur_8 as JProperty).Name == "name")
                                                            {
                                                                currentParam.ParamName =
                                                                    (cur_8 as JProperty).Value.ToString();
                                                            }
                                                            else if((cur_8 as JProperty).Name == "in")
                                                            {
                                                                string paramLocationString =
                                                                    (cur_8 as JProperty).Value.ToString();
                                                                 if (paramLocationString == "path")
                                                                 {
                                                                    currentParam.ParamLocation =
                                                                        SpecInfoParam.ParamLocationEnum.Path;
                                                                }
                                                                else if (paramLocationString == "query")
                                                                {
                                                                    currentParam.ParamLocation =
                                                                        SpecInfoParam.ParamLocationEnum.Query;
                                                                }
                                                                else
                                                                {
                                                                    // For example, "in": "header" returns null here, and
                                                                    // the Where below removes that parameter.
                                                                    return null;
                                                                }
                                                            }
                                                            // This is a separate if, not part of the chain
                                                            // above, so "required" is checked whatever the
                                                            // property's name is. Only a property named exactly
                                                            // "required" counts.
                                                            if ((cur_8 as JProperty).Name == "required" &&
                                                                ((cur_8 as JProperty).Value.ToString().Equals("true",
                                                                    StringComparison.InvariantCultureIgnoreCase)))
                                                            {
                                                                currentParam.IsReqiered = true;
                                                            }
                                                        }
                                                        return currentParam;
                                                    })?.Where(cur => cur != null).ToList();
                                            }
                                            else if((cur_5 as JProperty).Name == "tags")
                                            {
                                                // Each tag is kept as its token's string form.
                                                tags = ((cur_5 as JProperty)?.Value as JArray)
                                                    ?.Select(cur => cur.ToString()).ToList();
                                            }
                                        }
                                    }
                                }
                                // Fields the "get" operation lacks stay null in the entry,
                                // including ParamList and Tags.
                                if(suppotred)
                                {
                                    res.Add(new SpecInfo()
                                    {
                                        URL = url,
                                        Description = description,
                                        KeyName = keyName,
                                        ParamList = paramList,
                                        Tags = tags
                                    });
                                }
                            }
                        }
                    }
                }
            }
            return res;


        }
    }
}
