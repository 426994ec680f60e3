#!/usr/bin/env python3
"""Draw-site stand-in: an HTTP proxy on 127.0.0.1 that answers, from its own list of draws and news,
the http:// pages the grabbers in 010 read, because those sites can't be reached here. Own code,
written from the parsers (ApiHeNeiSiService, ApiAcaileService, GrapNewsMainService).

Mono's WebClient honours http_proxy, so the grabbers keep their URLs: start this, then run the
program with http_proxy=http://127.0.0.1:PORT. Pages (today's draws up to now, newest first):
  http://viet-lotto.com/analy/5fc?day=D&month=M&year=Y&hour=H   河内外网: rank r (1-288, every 5 min)
      opens at 00:00 + 5r min; the page of hour H holds the draws opened in that hour ("item" blocks:
      time, "Ky so: #" + the 3-digit rank, five balls). Rank 288 opens at 24:00, so it is on the
      next day's hour-0 page.
  http://ssc.icaile.com/{cqssc,tjssc,xjssc,nmgssc}.php           爱彩乐: columns chart-bg-qh (issue
      yyyyMMdd + 3-digit rank), ball-c1 .. ball-c5; schedules in ICAILE below.
  http://www.cnbridge.cn/index.php?q=..&m=search&...&page=N     news search: links in div.sl54 (5 a page)
  http://www.cnbridge.cn/html/yyyy/MMdd/<id>.html                 an article: show6 title, show7 date and
      source, show10 body (a picture under /uploadfile/ and the attachment's magnet link).
A draw's digits come from sha1(site, date, rank). Anything else: 404; CONNECT (https): 501.

    python3 stubs/DrawSites/drawsites.py [--port 8099]
"""
import argparse
import datetime
import hashlib
import html
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

# 爱彩乐 pages: first draw (hh, mm), minutes between draws, draws a day
ICAILE = {
    "cqssc": ((0, 30), 20, 59),
    "tjssc": ((9, 30), 20, 42),
    "xjssc": ((10, 20), 10, 96),
    "nmgssc": ((9, 20), 20, 42),
}

NEWS_PLACES = ["武汉", "南京", "重庆", "杭州", "港珠澳", "武汉", "芜湖", "武汉"]
NEWS_KINDS = ["长江大桥完成荷载试验", "跨江大桥主塔封顶", "高架桥合龙", "斜拉桥通车"]
NEWS_SOURCES = ["中国桥梁网", "桥梁杂志", "新华社"]


def digits(site, date, rank):
    h = hashlib.sha1("{}|{:%Y%m%d}|{}".format(site, date, rank).encode()).digest()
    return "".join(str(b % 10) for b in h[:5])


def henei_page(query, now):
    day = datetime.date(int(query["year"][0]), int(query["month"][0]), int(query["day"][0]))
    hour = int(query["hour"][0])
    draws = []
    for date in (day - datetime.timedelta(days=1), day):
        for rank in range(1, 289):
            when = datetime.datetime.combine(date, datetime.time()) + datetime.timedelta(minutes=5 * rank)
            if when.date() == day and when.hour == hour and when <= now:
                draws.append((when, date, rank))
    items = []
    for when, date, rank in sorted(draws, reverse=True):
        balls = "".join("      <span>{}</span>\n".format(d) for d in digits("henei", date, rank))
        weekday = "CN" if when.isoweekday() == 7 else "Thu %d" % (when.isoweekday() + 1)
        items.append('\n<div class="item">\n  <div class="time">\n    {} {:%H:%M}\n  </div>\n'
                     '  <div class="result">\n    <div class="rank">Ky so: #{:03d}</div>\n'
                     '    <div class="label">Ket qua</div>\n    <div class="balls">\n{}    </div>\n'
                     '  </div>\n</div>'.format(weekday, when, rank, balls))
    return '<html><body><div class="list">{}</div></body></html>'.format("".join(items))


def icaile_page(name, now):
    (hh, mm), step, count = ICAILE[name]
    today = now.date()
    first = datetime.datetime.combine(today, datetime.time(hh, mm))
    rows = []
    for rank in range(count, 0, -1):
        when = first + datetime.timedelta(minutes=step * (rank - 1))
        if when.date() != today or when > now:
            continue
        cells = "".join('<td class="ball-c{}">{}</td>'.format(i + 1, d) for i, d in enumerate(digits(name, today, rank)))
        rows.append('<tr><td class="chart-bg-qh">{:%Y%m%d}{:03d}</td>{}</tr>\n'.format(today, rank, cells))
    return '<html><body><table id="chartData">\n{}</table></body></html>'.format("".join(rows))


def news_list(now):
    """(id, date, title, source) of the site's articles, newest first: one a day back from today."""
    news = []
    for i in range(len(NEWS_PLACES)):
        date = now.date() - datetime.timedelta(days=i)
        news.append((len(NEWS_PLACES) - i, date, NEWS_PLACES[i] + NEWS_KINDS[i % len(NEWS_KINDS)],
                     NEWS_SOURCES[i % len(NEWS_SOURCES)]))
    return news


def news_url(item):
    return "/html/{:%Y/%m%d}/{}.html".format(item[1], item[0])


def search_page(query, now):
    text = query.get("q", [""])[0]
    page = int(query.get("page", ["1"])[0])
    found = [n for n in news_list(now) if text in n[2]][(page - 1) * 5:page * 5]
    links = "".join('<li><a href="{}" target="_blank">{}</a> <span>{:%Y-%m-%d}</span></li>\n'.format(
        news_url(n), html.escape(n[2]), n[1]) for n in found)
    return ('<html><body><div class="search">搜索：{}</div>\n<div class="sl54"><ul>\n{}</ul></div>\n'
            '</body></html>'.format(html.escape(text), links))


def article_page(path, now):
    item = next((n for n in news_list(now) if news_url(n) == path), None)
    if item is None:
        return None
    magnet = hashlib.sha1(item[2].encode()).hexdigest().upper()
    return ('<html><head><title>{title}</title></head><body>\n<div class="show6">{title}</div>\n'
            '<div class="show7">{date:%Y-%m-%d} 来源：{source}</div>\n<div class="show10">\n'
            '<p> {title}，工程进展顺利，建设者说这是"关键一步"。</p>\n'
            '<p><img src="/uploadfile/{date:%Y/%m%d}/{id}.png" alt=\'现场\'></p>\n'
            '<p>视频下载 <a href="magnet:?xt=urn:btih:{magnet}">{magnet}</a></p>\n</div>\n</body></html>'
            ).format(title=html.escape(item[2]), date=item[1], source=item[3], id=item[0], magnet=magnet)


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        now = datetime.datetime.now()
        body = None
        try:
            if url.hostname == "viet-lotto.com" and url.path == "/analy/5fc":
                body = henei_page(query, now)
            elif url.hostname == "ssc.icaile.com" and url.path.strip("/").replace(".php", "") in ICAILE:
                body = icaile_page(url.path.strip("/").replace(".php", ""), now)
            elif url.hostname == "www.cnbridge.cn" and url.path == "/index.php" and query.get("m") == ["search"]:
                body = search_page(query, now)
            elif url.hostname == "www.cnbridge.cn" and re.match(r"^/html/\d{4}/\d{4}/\d+\.html$", url.path):
                body = article_page(url.path, now)
        except (KeyError, ValueError):
            body = None
        if body is None:
            self.send_error(404)
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_CONNECT(self):
        self.send_error(501, "https sites are not served")

    def log_message(self, fmt, *args):
        sys.stdout.write("%s %s\n" % (datetime.datetime.now().strftime("%H:%M:%S"), fmt % args))
        sys.stdout.flush()


def main():
    parser = argparse.ArgumentParser(description="draw-site stand-in (HTTP proxy)")
    parser.add_argument("--port", type=int, default=8099)
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Proxy)
    print("draw sites on 127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
